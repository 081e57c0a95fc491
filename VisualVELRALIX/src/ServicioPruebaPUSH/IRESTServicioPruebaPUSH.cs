#pragma warning disable 1591

namespace VisualVELRALIX.ServicioPruebaPUSH {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServicioPruebaPUSH.IRESTServicioPruebaPUSH")]
    public interface IRESTServicioPruebaPUSH {
        
        [System.ServiceModel.OperationContractAttribute()]
        string Prueba(string Texto);
    }
    
    /// <summary>
    /// Lado cliente de las pruebas PUSH; la ventana principal guarda una instancia.
    /// </summary>
    public class CallBackPruebaPUSH {
    }
}

#pragma warning restore 1591
