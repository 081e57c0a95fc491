namespace VisualVELRALIX.ServicioPersona {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServicioPersona.IRESTServicioPersona")]
    public interface IRESTServicioPersona {
        
        [System.ServiceModel.OperationContractAttribute()]
        void PruebaDelServicio();
        
        [System.ServiceModel.OperationContractAttribute()]
        Persona[] GetAllPersonas(string ComienzaCon, int Saltea, int CantidadPersonas);
        
        [System.ServiceModel.OperationContractAttribute()]
        int EjecutaProcesoMuyLargo();
    }
}
