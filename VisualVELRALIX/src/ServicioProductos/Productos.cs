/*
 * Serializable data contract types for product entities exchanged with a service: EntityObject
 * carries the entity key and Producto adds the product's own fields. Each property setter stores
 * the new value and raises a change notification through the base class's RaisePropertyChanged
 * only when the value differs. Reference-type values are compared by reference and value types
 * with their equality operator. Each backing field is an optional field, so deserializing data
 * that lacks it leaves the default instead of failing.
 */
namespace VisualVELRALIX.ServicioProductos {
    /// <summary>
    /// IsReference keeps object identity when serializing, so an object shared by several entities
    /// is written once and referenced after that, and cycles do not recurse. The known types let
    /// the serializer read those three subclasses where an EntityObject is expected.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="EntityObject", Namespace="http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference=true)]
    [global::System.Serializable()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::VisualVELRALIX.ServicioProductos.Laboratorio))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::VisualVELRALIX.ServicioProductos.Monodroga))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::VisualVELRALIX.ServicioProductos.Producto))]
    public class EntityObject : global::VisualVELRALIX.ServicioProductos.StructuralObject {
        #region Propiedades simple

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::VisualVELRALIX.ServicioProductos.EntityKey EntityKey {
            get {
                return this.EntityKeyField;
            }
            set {
                // Because of the reference comparison, a distinct key object with equal contents
                // is still stored and still raises a notification.
                if ((object.ReferenceEquals(this.EntityKeyField, value) == false)) {
                    this.EntityKeyField = value;
                    this.RaisePropertyChanged("EntityKey");
                }
            }
        }
        /// <summary>
        /// Optional, so a serialized EntityObject without this field deserializes with a null key.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalField()]
        private global::VisualVELRALIX.ServicioProductos.EntityKey EntityKeyField;
        #endregion
    }
}

namespace VisualVELRALIX.ServicioProductos {
    /// <summary>
    /// The contract name and namespace must match the service's contract for the payload to map
    /// onto this class.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Producto", Namespace="http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference=true)]
    [global::System.Serializable()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Producto : global::VisualVELRALIX.ServicioProductos.EntityObject {
        #region Simple properties

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Alfabeta {
            get {
                return this.AlfabetaField;
            }
            set {
                // Value comparison: assigning the current number again neither writes nor
                // notifies.
                if ((this.AlfabetaField != value)) {
                    this.AlfabetaField = value;
                    this.RaisePropertyChanged("Alfabeta");
                }
            }
        }
        [global::System.Runtime.Serialization.OptionalField()]
        private int AlfabetaField;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Baja {
            get {
                return this.BajaField;
            }
            set {
                // Strings compare by reference here, so a new string with the same text as the
                // current one still raises a Baja notification.
                if ((object.ReferenceEquals(this.BajaField, value) == false)) {
                    this.BajaField = value;
                    this.RaisePropertyChanged("Baja");
                }
            }
        }
        [global::System.Runtime.Serialization.OptionalField()]
        private string BajaField;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime Fecha {
            get {
                return this.FechaField;
            }
            set {
                // DateTime equality compares ticks only, so a value that differs only in Kind
                // counts as no change and the old value stays.
                if ((this.FechaField != value)) {
                    this.FechaField = value;
                    this.RaisePropertyChanged("Fecha");
                }
            }
        }
        /// <summary>
        /// An unset Fecha holds DateTime.MinValue, the struct's default.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalField()]
        private global::System.DateTime FechaField;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::VisualVELRALIX.ServicioProductos.Laboratorio Laboratorio {
            get {
                return this.LaboratorioField;
            }
            set {
                // Replacing the Laboratorio object notifies even if the new one has the same
                // contents; edits made inside the current object never reach this setter.
                if ((object.ReferenceEquals(this.LaboratorioField, value) == false)) {
                    this.LaboratorioField = value;
                    this.RaisePropertyChanged("Laboratorio");
                }
            }
        }
        [global::System.Runtime.Serialization.OptionalField()]
        private global::VisualVELRALIX.ServicioProductos.Laboratorio LaboratorioField;
        /// <summary>
        /// A separate data member beside Laboratorio, so the two are set and notified
        /// independently; neither setter updates the other.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::VisualVELRALIX.ServicioProductos.EntityReferenceOfLaboratorioQ7vjudvX LaboratorioReference {
            get {
                return this.LaboratorioReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.LaboratorioReferenceField, value) == false)) {
                    this.LaboratorioReferenceField = value;
                    this.RaisePropertyChanged("LaboratorioReference");
                }
            }
        }
        [global::System.Runtime.Serialization.OptionalField()]
        private global::VisualVELRALIX.ServicioProductos.EntityReferenceOfLaboratorioQ7vjudvX LaboratorioReferenceField;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::VisualVELRALIX.ServicioProductos.Monodroga Monodroga {
            get {
                return this.MonodrogaField;
            }
            set {
                if ((object.ReferenceEquals(this.MonodrogaField, value) == false)) {
                    this.MonodrogaField = value;
                    this.RaisePropertyChanged("Monodroga");
                }
            }
        }
        [global::System.Runtime.Serialization.OptionalField()]
        private global::VisualVELRALIX.ServicioProductos.Monodroga MonodrogaField;
        /// <summary>
        /// Like LaboratorioReference, this is independent of the Monodroga property, and setting
        /// one does not touch the other.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::VisualVELRALIX.ServicioProductos.EntityReferenceOfMonodrogaQ7vjudvX MonodrogaReference {
            get {
                return this.MonodrogaReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.MonodrogaReferenceField, value) == false)) {
                    this.MonodrogaReferenceField = value;
                    this.RaisePropertyChanged("MonodrogaReference");
                }
            }
        }
        [global::System.Runtime.Serialization.OptionalField()]
        private global::VisualVELRALIX.ServicioProductos.EntityReferenceOfMonodrogaQ7vjudvX MonodrogaReferenceField;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Nombre {
            get {
                return this.NombreField;
            }
            set {
                // Same reference rule as Baja; assigning null when the field is already null
                // counts as no change.
                if ((object.ReferenceEquals(this.NombreField, value) == false)) {
                    this.NombreField = value;
                    this.RaisePropertyChanged("Nombre");
                }
            }
        }
        [global::System.Runtime.Serialization.OptionalField()]
        private string NombreField;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Precio {
            get {
                return this.PrecioField;
            }
            set {
                // Decimal equality ignores scale, so after 1.0m is stored, assigning 1.00m counts
                // as equal and the stored value keeps its one-digit scale.
                if ((this.PrecioField != value)) {
                    this.PrecioField = value;
                    this.RaisePropertyChanged("Precio");
                }
            }
        }
        [global::System.Runtime.Serialization.OptionalField()]
        private decimal PrecioField;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Presentacion {
            get {
                return this.PresentacionField;
            }
            set {
                if ((object.ReferenceEquals(this.PresentacionField, value) == false)) {
                    this.PresentacionField = value;
                    this.RaisePropertyChanged("Presentacion");
                }
            }
        }
        [global::System.Runtime.Serialization.OptionalField()]
        private string PresentacionField;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Troquel {
            get {
                return this.TroquelField;
            }
            set {
                // Same value comparison as Alfabeta; an unset Troquel reads as 0.
                if ((this.TroquelField != value)) {
                    this.TroquelField = value;
                    this.RaisePropertyChanged("Troquel");
                }
            }
        }
        [global::System.Runtime.Serialization.OptionalField()]
        private int TroquelField;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Collections.Generic.Dictionary<string, string> ValidationErrors {
            get {
                return this.ValidationErrorsField;
            }
            set {
                // Only replacing the whole dictionary notifies; adding or removing entries in the
                // current one raises nothing.
                if ((object.ReferenceEquals(this.ValidationErrorsField, value) == false)) {
                    this.ValidationErrorsField = value;
                    this.RaisePropertyChanged("ValidationErrors");
                }
            }
        }
        /// <summary>
        /// Optional and reference typed, so a payload without it leaves this null rather than an
        /// empty dictionary.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalField()]
        private global::System.Collections.Generic.Dictionary<string, string> ValidationErrorsField;
        #endregion
    }
}
