#pragma warning disable 1591

namespace VisualVELRALIX.ServicioAutentificacion {
    
    
    /// <summary>
    /// Clase de cliente del servicio AutorizacionUsuarios.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AutorizacionUsuariosClient : System.ServiceModel.ClientBase<VisualVELRALIX.ServicioAutentificacion.IAutorizacionUsuarios>, VisualVELRALIX.ServicioAutentificacion.IAutorizacionUsuarios {
        
        public AutorizacionUsuariosClient() {
        }
        
        public AutorizacionUsuariosClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AutorizacionUsuariosClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AutorizacionUsuariosClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AutorizacionUsuariosClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool Login(string Usuario, string Contraseña, bool EsPersistente) {
            return base.Channel.Login(Usuario, Contraseña, EsPersistente);
        }
        
        public void Logout() {
            base.Channel.Logout();
        }
        
        public string[] GetRolesForCurrentUser() {
            return base.Channel.GetRolesForCurrentUser();
        }
        
        public bool IsCurrentUserInRole(string Rol) {
            return base.Channel.IsCurrentUserInRole(Rol);
        }
        
        public void TestearConexion() {
            base.Channel.TestearConexion();
        }
        
        public string getPermisosParaMetodo(string Metodo) {
            return base.Channel.getPermisosParaMetodo(Metodo);
        }
    }
}

#pragma warning restore 1591
