#pragma warning disable 1591

namespace VisualVELRALIX.ServicioCalendarioEventos {
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="EventoDelCalendario", Namespace="http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models")]
    [System.Serializable()]
    public class EventoDelCalendario : object, IExtensibleDataObject, INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private ExtensionDataObject extensionDataField;
        
        [OptionalField]
        private string DetalleField;
        
        [OptionalField]
        private DateTime FechaEventoField;
        
        [Browsable(false)]
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMember()]
        public string Detalle {
            get {
                return this.DetalleField;
            }
            set {
                if ((object.ReferenceEquals(this.DetalleField, value) != true)) {
                    this.DetalleField = value;
                    this.RaisePropertyChanged("Detalle");
                }
            }
        }
        
        [DataMember()]
        public DateTime FechaEvento {
            get {
                return this.FechaEventoField;
            }
            set {
                if ((this.FechaEventoField.Equals(value) != true)) {
                    this.FechaEventoField = value;
                    this.RaisePropertyChanged("FechaEvento");
                }
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServicioCalendarioEventos.ICalendarioEventosServicio")]
    public interface ICalendarioEventosServicio {
        
        [System.ServiceModel.OperationContractAttribute()]
        void PruebaDelServicio();
        
        [System.ServiceModel.OperationContractAttribute()]
        EventoDelCalendario[] getEventosDesdeHasta(DateTime Desde, DateTime Hasta);
        
        [System.ServiceModel.OperationContractAttribute()]
        EventoDelCalendario CrearEvento(EventoDelCalendario Evento);
    }
    
    /// <summary>
    /// Clase de cliente del servicio CalendarioEventosServicio.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CalendarioEventosServicioClient : System.ServiceModel.ClientBase<ICalendarioEventosServicio>, ICalendarioEventosServicio {
        
        public CalendarioEventosServicioClient() {
        }

        public void PruebaDelServicio() {
            base.Channel.PruebaDelServicio();
        }
        
        public EventoDelCalendario[] getEventosDesdeHasta(DateTime Desde, DateTime Hasta) {
            return base.Channel.getEventosDesdeHasta(Desde, Hasta);
        }
        
        public EventoDelCalendario CrearEvento(EventoDelCalendario Evento) {
            return base.Channel.CrearEvento(Evento);
        }
    }
}

#pragma warning restore 1591
