/*
 * Declares key and relation contracts that hold only ExtensionData, so whatever members arrive are
 * kept and sent back unchanged. The KnownType attributes tell the serializer which derived types
 * may appear where RelatedEnd or EntityReference is declared.
 */
namespace VisualVELRALIX.ServicioProductos
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Clave de la entidad. Sus miembros llegan y vuelven al servicio por ExtensionData.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "EntityKey", Namespace = "http://schemas.datacontract.org/2004/07/System.Data", IsReference = true)]
    public class EntityKey : IExtensibleDataObject
    {
        /// <summary>
        /// Binary serialization skips this field, so only the data contract path keeps the
        /// extension data.
        /// </summary>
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
    [KnownType(typeof(EntityReference))]
    public class RelatedEnd : IExtensibleDataObject
    {
        /// <summary>
        /// RelatedEnd's KnownType lists EntityReference, so data of that type can fill a member
        /// declared as RelatedEnd.
        /// </summary>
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
    /// Data of this type or of one of the two listed subclasses can stand in here; reading a
    /// derived type that is missing from these lists throws a SerializationException.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "EntityReference", Namespace = "http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference = true)]
    [KnownType(typeof(EntityReferenceOfLaboratorioQ7vjudvX))]
    [KnownType(typeof(EntityReferenceOfMonodrogaQ7vjudvX))]
    public class EntityReference : RelatedEnd
    {
    }

    /// <summary>
    /// Empty, so all its data travels in the ExtensionData inherited from RelatedEnd.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "EntityReferenceOfLaboratorioQ7vjudvX", Namespace = "http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference = true)]
    public class EntityReferenceOfLaboratorioQ7vjudvX : EntityReference
    {
    }

    [Serializable()]
    [DataContract(Name = "EntityReferenceOfMonodrogaQ7vjudvX", Namespace = "http://schemas.datacontract.org/2004/07/System.Data.Objects.DataClasses", IsReference = true)]
    public class EntityReferenceOfMonodrogaQ7vjudvX : EntityReference
    {
    }
}
