namespace VisualVELRALIX.ServicioProductos
{
    using System;
    using System.Runtime.Serialization;

    [Serializable()]
    [DataContract(Name="Laboratorio", Namespace="http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference=true)]
    public class Laboratorio : EntityObject
    {        
        [OptionalField]
        private int IDField;

        [OptionalField]
        private string Laboratorio1Field;

        #region Primitive Properties
        [DataMember()]
        public int ID
        {
            get
            {
                return IDField;
            }
            set
            {
                if (IDField != value)
                {
                    IDField = value;
                    RaisePropertyChanged("ID");
                }
            }
        }
        [DataMember()]
        public string Laboratorio1
        {
            get
            {
                return Laboratorio1Field;
            }
            set
            {
                if (!object.ReferenceEquals(Laboratorio1Field, value))
                {
                    Laboratorio1Field = value;
                    RaisePropertyChanged("Laboratorio1");
                }
            }
        }
        #endregion
    }
}
