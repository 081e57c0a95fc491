namespace VisualVELRALIX.ServicioProcesosLargos
{
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "ServicioProcesosLargos.ILongRunningProcessServicio")]
    public interface ILongRunningProcessServicio
    {
        [System.ServiceModel.OperationContractAttribute()]
        void IniciarServicio();

        [System.ServiceModel.OperationContractAttribute()]
        LongRunningProcessItem ObtenerProcesoItem(int ID);

        [System.ServiceModel.OperationContractAttribute()]
        void QuitarProcesoMuyLargoFinalizado(int ID);
    }

    /// <summary>
    /// Estado de un proceso muy largo del servidor, consultado cada SegundosPullingSugerido.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "LongRunningProcessItem", Namespace = "http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models")]
    [System.Serializable()]
    public class LongRunningProcessItem : object, IExtensibleDataObject
    {
        [System.NonSerializedAttribute()]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private bool FinalizoField;

        [OptionalField]
        private int SegundosPullingSugeridoField;

        [System.ComponentModel.BrowsableAttribute(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }

        [DataMember()]
        public bool Finalizo
        {
            get { return this.FinalizoField; }
            set { this.FinalizoField = value; }
        }

        [DataMember()]
        public int SegundosPullingSugerido
        {
            get { return this.SegundosPullingSugeridoField; }
            set { this.SegundosPullingSugeridoField = value; }
        }
    }
}
