/*
 * Declares data contracts whose contract names and namespaces, not their class names, decide which
 * incoming data binds to each type. StructuralObject gives every type derived from it an
 * ExtensionData store and a PropertyChanged event. EntityObject adds the EntityKey member, and the
 * entity classes add their own members, whose setters raise that event. Members that no contract
 * declares are kept in ExtensionData when data is read and written back when the same object is
 * sent again. IsReference makes the serializer write each shared object once and refer to it after
 * that.
 */
namespace VisualVELRALIX.ServicioPersona
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Root of the contracts here that send change notifications; EntityKey and RelatedEnd keep
    /// their own ExtensionData instead of deriving from it.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "StructuralObject", Namespace = "http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference = true)]
    public class StructuralObject : IExtensibleDataObject, INotifyPropertyChanged
    {
        /// <summary>
        /// NonSerialized keeps this field out of binary serialization done through the Serializable
        /// attribute; the data contract serializer reaches it only through the ExtensionData
        /// property.
        /// </summary>
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;

        /// <summary>
        /// Browsable(false) hides it from property grids; it holds the members of incoming data
        /// that no DataMember in the class matches.
        /// </summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot leave the field null at the moment of the call.
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
                eh(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Every entity class below derives from this, so each one carries EntityKey on the wire along
    /// with its own members.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "EntityObject", Namespace = "http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference = true)]
    public class EntityObject : StructuralObject
    {
        /// <summary>
        /// OptionalField lets a binary stream that lacks this field deserialize, leaving the field
        /// null.
        /// </summary>
        [OptionalField]
        private EntityKey EntityKeyField;

        /// <summary>
        /// With no Name given, the wire name is the property name, so renaming the property changes
        /// the contract.
        /// </summary>
        [DataMember()]
        public EntityKey EntityKey
        {
            get { return this.EntityKeyField; }
            set
            {
                // Comparison is by reference: assigning the instance already held does nothing,
                // while any other instance raises PropertyChanged.
                if (!object.ReferenceEquals(this.EntityKeyField, value))
                {
                    this.EntityKeyField = value;
                    this.RaisePropertyChanged("EntityKey");
                }
            }
        }
    }

    /// <summary>
    /// Clave de la entidad. Sus miembros llegan y vuelven al servicio por ExtensionData.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "EntityKey", Namespace = "http://schemas.datacontract.org/2004/07/System.Data", IsReference = true)]
    public class EntityKey : IExtensibleDataObject
    {
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }
    }

    /// <summary>
    /// Extremo de una relacion entre entidades. Sus miembros llegan y vuelven al servicio por ExtensionData.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "RelatedEnd", Namespace = "http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference = true)]
    public class RelatedEnd : IExtensibleDataObject
    {
        [NonSerialized()]
        private ExtensionDataObject extensionDataField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }
    }

    /// <summary>
    /// Only the derived reference types below extend it, and like it they declare no members of
    /// their own.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "EntityReference", Namespace = "http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference = true)]
    public class EntityReference : RelatedEnd
    {
    }

    /// <summary>
    /// The contract name must match the incoming element exactly, so it is kept as it stands; all
    /// its data travels in the inherited ExtensionData.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "EntityReferenceOfSexoQ7vjudvX", Namespace = "http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference = true)]
    public class EntityReferenceOfSexoQ7vjudvX : EntityReference
    {
    }

    [Serializable()]
    [DataContract(Name = "EntityReferenceOfProvinciaQ7vjudvX", Namespace = "http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference = true)]
    public class EntityReferenceOfProvinciaQ7vjudvX : EntityReference
    {
    }

    [Serializable()]
    [DataContract(Name = "EntityReferenceOfLocalidadQ7vjudvX", Namespace = "http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference = true)]
    public class EntityReferenceOfLocalidadQ7vjudvX : EntityReference
    {
    }

    [Serializable()]
    [DataContract(Name = "EntityReferenceOfIVAQ7vjudvX", Namespace = "http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference = true)]
    public class EntityReferenceOfIVAQ7vjudvX : EntityReference
    {
    }

    [Serializable()]
    [DataContract(Name = "EntityReferenceOfTipoCodigoQ7vjudvX", Namespace = "http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference = true)]
    public class EntityReferenceOfTipoCodigoQ7vjudvX : EntityReference
    {
    }

    [Serializable()]
    [DataContract(Name = "EntityReferenceOfTipoContactoQ7vjudvX", Namespace = "http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference = true)]
    public class EntityReferenceOfTipoContactoQ7vjudvX : EntityReference
    {
    }

    /// <summary>
    /// The entity classes from here through Sexo declare no members, so apart from EntityKey all
    /// their data stays in ExtensionData.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "TipoContacto", Namespace = "http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference = true)]
    public class TipoContacto : EntityObject
    {
    }

    [Serializable()]
    [DataContract(Name = "IVA", Namespace = "http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference = true)]
    public class IVA : EntityObject
    {
    }

    [Serializable()]
    [DataContract(Name = "Provincia", Namespace = "http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference = true)]
    public class Provincia : EntityObject
    {
    }

    [Serializable()]
    [DataContract(Name = "PersonaCodigo", Namespace = "http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference = true)]
    public class PersonaCodigo : EntityObject
    {
    }

    [Serializable()]
    [DataContract(Name = "TipoCodigo", Namespace = "http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference = true)]
    public class TipoCodigo : EntityObject
    {
    }

    [Serializable()]
    [DataContract(Name = "Sexo", Namespace = "http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference = true)]
    public class Sexo : EntityObject
    {
    }

    [Serializable()]
    [DataContract(Name = "Email", Namespace = "http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference = true)]
    public class Email : EntityObject
    {
        [OptionalField]
        private string DireccionEmailField;

        [DataMember()]
        public string DireccionEmail
        {
            get { return this.DireccionEmailField; }
            set
            {
                // For strings the reference rule means an equal text held in a different string
                // instance still raises the event, while assigning null over null does not.
                if (!object.ReferenceEquals(this.DireccionEmailField, value))
                {
                    this.DireccionEmailField = value;
                    this.RaisePropertyChanged("DireccionEmail");
                }
            }
        }
    }

    [Serializable()]
    [DataContract(Name = "Direccion", Namespace = "http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference = true)]
    public class Direccion : EntityObject
    {
        [OptionalField]
        private string Direccion1Field;

        [DataMember()]
        public string Direccion1
        {
            get { return this.Direccion1Field; }
            set
            {
                if (!object.ReferenceEquals(this.Direccion1Field, value))
                {
                    this.Direccion1Field = value;
                    this.RaisePropertyChanged("Direccion1");
                }
            }
        }

        [OptionalField]
        private Localidad localidadField;

        /// <summary>
        /// The lowercase name is the wire name and also the string passed to RaisePropertyChanged;
        /// bindings refresh only while that string matches the property name.
        /// </summary>
        [DataMember()]
        public Localidad localidad
        {
            get { return this.localidadField; }
            set
            {
                if (!object.ReferenceEquals(this.localidadField, value))
                {
                    this.localidadField = value;
                    this.RaisePropertyChanged("localidad");
                }
            }
        }
    }

    [Serializable()]
    [DataContract(Name = "Telefono", Namespace = "http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference = true)]
    public class Telefono : EntityObject
    {
        [OptionalField]
        private string NumeroField;

        /// <summary>
        /// Numero is a string, so its setter follows the same reference rule as DireccionEmail.
        /// </summary>
        [DataMember()]
        public string Numero
        {
            get { return this.NumeroField; }
            set
            {
                if (!object.ReferenceEquals(this.NumeroField, value))
                {
                    this.NumeroField = value;
                    this.RaisePropertyChanged("Numero");
                }
            }
        }
    }
}
