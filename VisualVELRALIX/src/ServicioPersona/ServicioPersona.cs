namespace VisualVELRALIX.ServicioPersona {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityKeyMember", Namespace="http://schemas.datacontract.org/2004/07/System.Data")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.EntityObject))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.EntityReference))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.TipoContacto))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.Localidad))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.Email[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.Email))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.IVA))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.Direccion[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.Direccion))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.EntityReferenceOfSexoQ7vjudvX))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityKeyMember[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StructuralObject))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RelatedEnd))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.EntityReferenceOfProvinciaQ7vjudvX))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.EntityReferenceOfLocalidadQ7vjudvX))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.EntityReferenceOfIVAQ7vjudvX))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.EntityReferenceOfTipoCodigoQ7vjudvX))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.Persona[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.Persona))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.Provincia))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.EntityReferenceOfTipoContactoQ7vjudvX))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.PersonaCodigo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.PersonaCodigo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.TipoCodigo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.Sexo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.Telefono[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VisualVELRALIX.ServicioPersona.Telefono))]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    public class EntityKeyMember : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object ValueField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Key {
            get {
                return this.KeyField;
            }
            set {
                if ((object.ReferenceEquals(this.KeyField, value) != true)) {
                    this.KeyField = value;
                    this.RaisePropertyChanged("Key");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Value {
            get {
                return this.ValueField;
            }
            set {
                if ((object.ReferenceEquals(this.ValueField, value) != true)) {
                    this.ValueField = value;
                    this.RaisePropertyChanged("Value");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RESTServicioPersonaClient : System.ServiceModel.ClientBase<VisualVELRALIX.ServicioPersona.IRESTServicioPersona>, VisualVELRALIX.ServicioPersona.IRESTServicioPersona {
        
        public RESTServicioPersonaClient() {
        }
        
        public RESTServicioPersonaClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RESTServicioPersonaClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RESTServicioPersonaClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RESTServicioPersonaClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void PruebaDelServicio() {
            base.Channel.PruebaDelServicio();
        }
        
        public VisualVELRALIX.ServicioPersona.Persona[] GetAllPersonas(string ComienzaCon, int Saltea, int CantidadPersonas) {
            return base.Channel.GetAllPersonas(ComienzaCon, Saltea, CantidadPersonas);
        }
        
        public int EjecutaProcesoMuyLargo() {
            return base.Channel.EjecutaProcesoMuyLargo();
        }
    }
}
