/*
 * Data-contract entity pairing an integer ID with a Droga string; each setter raises
 * PropertyChanged only when the value changes.
 */
namespace VisualVELRALIX.ServicioProductos
{
    using System;
    using System.Runtime.Serialization;

    [Serializable()]
    [DataContract(Name = "Monodroga", Namespace = "http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference = true)]
    public class Monodroga : EntityObject
    {
        /// <summary>
        /// OptionalField lets deserialization succeed when this member is missing from the payload.
        /// </summary>
        [OptionalField]
        private String DrogaField;

        [OptionalField]
        private int IDField;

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
        public String Droga
        {
            get
            {
                return DrogaField;
            }
            set
            {
                // Reference comparison: a distinct string instance with equal text still counts as
                // a change and notifies.
                if (!object.ReferenceEquals(DrogaField, value))
                {
                    DrogaField = value;
                    RaisePropertyChanged("Droga");
                }
            }
        }

        #endregion
    }
}
