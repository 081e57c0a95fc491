namespace VisualVELRALIX.ServicioProductos
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [Serializable()]
    [DataContract(Name="StructuralObject", Namespace="http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference=true)]
    [KnownType(typeof(Producto))]
    [KnownType(typeof(Monodroga))]
    [KnownType(typeof(EntityObject))]
    [KnownType(typeof(Laboratorio))]
    public class StructuralObject : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;

        #region IExtensibleDataObject Member
        
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get {
                return extensionDataField;
            }
            set {
                extensionDataField = value;
            }
        }
        #endregion
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        
        #region Change Tracking
        
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null) {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
