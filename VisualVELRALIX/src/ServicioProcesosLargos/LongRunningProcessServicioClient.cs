namespace VisualVELRALIX.ServicioProcesosLargos
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LongRunningProcessServicioClient : System.ServiceModel.ClientBase<ILongRunningProcessServicio>, ILongRunningProcessServicio
    {
        
        public LongRunningProcessServicioClient()
        {
        }

        public LongRunningProcessServicioClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public LongRunningProcessServicioClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public LongRunningProcessServicioClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public LongRunningProcessServicioClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public void IniciarServicio()
        {
            base.Channel.IniciarServicio();
        }

        public LongRunningProcessItem ObtenerProcesoItem(int ID)
        {
            return base.Channel.ObtenerProcesoItem(ID);
        }

        public void QuitarProcesoMuyLargoFinalizado(int ID)
        {
            base.Channel.QuitarProcesoMuyLargoFinalizado(ID);
        }
    }
}
