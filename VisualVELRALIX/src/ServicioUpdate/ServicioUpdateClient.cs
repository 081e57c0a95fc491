#pragma warning disable 1591

namespace VisualVELRALIX.ServicioUpdate {
    using System.IO;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Archivo del frontend en el servidor: sus datos, su checksum y, cuando se pide, su contenido.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="ArchivoUpdate", Namespace="http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models")]
    [System.Serializable()]
    public class ArchivoUpdate : object, IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private ExtensionDataObject extensionDataField;
        
        [OptionalField]
        private FileInfo ArchivoField;
        
        [OptionalField]
        private string ChecksumField;
        
        [OptionalField]
        private byte[] ContenidoArchivoField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMember()]
        public FileInfo Archivo {
            get {
                return this.ArchivoField;
            }
            set {
                this.ArchivoField = value;
            }
        }
        
        [DataMember()]
        public string Checksum {
            get {
                return this.ChecksumField;
            }
            set {
                this.ChecksumField = value;
            }
        }
        
        [DataMember()]
        public byte[] ContenidoArchivo {
            get {
                return this.ContenidoArchivoField;
            }
            set {
                this.ContenidoArchivoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServicioUpdate.IServicioUpdate")]
    public interface IServicioUpdate {
        
        [System.ServiceModel.OperationContractAttribute()]
        ArchivoUpdate[] GetTodosLosArchivosFrontend();
        
        [System.ServiceModel.OperationContractAttribute()]
        ArchivoUpdate GetArchivoFrontEnd(ArchivoUpdate Archivo);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool HayArchivosParaActualizar();
    }
    
    /// <summary>
    /// Clase de cliente del servicio ServicioUpdate.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServicioUpdateClient : System.ServiceModel.ClientBase<IServicioUpdate>, IServicioUpdate {
        
        public ServicioUpdateClient() {
        }

        public ArchivoUpdate[] GetTodosLosArchivosFrontend() {
            return base.Channel.GetTodosLosArchivosFrontend();
        }
        
        public ArchivoUpdate GetArchivoFrontEnd(ArchivoUpdate Archivo) {
            return base.Channel.GetArchivoFrontEnd(Archivo);
        }
        
        public bool HayArchivosParaActualizar() {
            return base.Channel.HayArchivosParaActualizar();
        }
    }
}

#pragma warning restore 1591
