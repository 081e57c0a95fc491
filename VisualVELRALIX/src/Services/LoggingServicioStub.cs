/*
 * Implements the authentication contract with no service behind it: login always succeeds and the
 * current user has the single role Administrador.
 */
using VisualVELRALIX.ServicioAutentificacion;

namespace VisualVELRALIX.Services
{
    /// <summary>
    /// Design-time authentication service. Every user logs in as Administrador.
    /// </summary>
    public class LoggingServicioStub : IAutorizacionUsuarios
    {
        public bool Login(string Usuario, string Contraseña, bool EsPersistente)
        {
            return true;
        }

        public void Logout()
        {
        }

        public string[] GetRolesForCurrentUser()
        {
            return new string[] { "Administrador" };
        }

        public bool IsCurrentUserInRole(string Rol)
        {
            // The comparison is exact and case-sensitive, so "administrador" returns false.
            return Rol == "Administrador";
        }

        public void TestearConexion()
        {
        }

        public string getPermisosParaMetodo(string Metodo)
        {
            // Every method name maps to the same required role.
            return "Administrador";
        }
    }
}
