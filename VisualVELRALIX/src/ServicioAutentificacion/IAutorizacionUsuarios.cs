#pragma warning disable 1591

namespace VisualVELRALIX.ServicioAutentificacion {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServicioAutentificacion.IAutorizacionUsuarios")]
    public interface IAutorizacionUsuarios {
        
        [System.ServiceModel.OperationContractAttribute()]
        bool Login(string Usuario, string Contraseña, bool EsPersistente);
        
        [System.ServiceModel.OperationContractAttribute()]
        void Logout();
        
        [System.ServiceModel.OperationContractAttribute()]
        string[] GetRolesForCurrentUser();
        
        [System.ServiceModel.OperationContractAttribute()]
        bool IsCurrentUserInRole(string Rol);
        
        [System.ServiceModel.OperationContractAttribute()]
        void TestearConexion();
        
        [System.ServiceModel.OperationContractAttribute()]
        string getPermisosParaMetodo(string Metodo);
    }
}

#pragma warning restore 1591
