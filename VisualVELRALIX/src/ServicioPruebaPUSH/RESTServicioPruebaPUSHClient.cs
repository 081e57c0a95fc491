#pragma warning disable 1591

namespace VisualVELRALIX.ServicioPruebaPUSH {
    
    
    /// <summary>
    /// Clase de cliente del servicio RESTServicioPruebaPUSH.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RESTServicioPruebaPUSHClient : System.ServiceModel.ClientBase<VisualVELRALIX.ServicioPruebaPUSH.IRESTServicioPruebaPUSH>, VisualVELRALIX.ServicioPruebaPUSH.IRESTServicioPruebaPUSH {
        
        public RESTServicioPruebaPUSHClient() {
        }
        
        public RESTServicioPruebaPUSHClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RESTServicioPruebaPUSHClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RESTServicioPruebaPUSHClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RESTServicioPruebaPUSHClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Prueba(string Texto) {
            return base.Channel.Prueba(Texto);
        }
    }
}

#pragma warning restore 1591
