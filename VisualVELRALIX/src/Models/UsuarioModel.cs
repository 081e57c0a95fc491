using GalaSoft.MvvmLight;

namespace VisualVELRALIX.Models
{
    /// <summary>
    /// Usuario del sistema: sus datos de ingreso y sus roles
    /// </summary>
    public class UsuarioModel : ObservableObject
    {
        private string _usuario;
        private string _contrasena;

        public string Usuario
        {
            get { return _usuario; }
            set { Set("Usuario", ref _usuario, value); }
        }

        public string Contrasena
        {
            get { return _contrasena; }
            set { Set("Contrasena", ref _contrasena, value); }
        }

        public string[] Roles { get; set; }

        /// <summary>
        /// El primer rol del usuario, o "" si no tiene roles
        /// </summary>
        public string RolPrincipal
        {
            get { return Roles != null && Roles.Length > 0 ? Roles[0] : ""; }
        }

        /// <summary>
        /// Los roles del usuario separados por coma
        /// </summary>
        public string getRoles()
        {
            return Roles == null ? "" : string.Join(", ", Roles);
        }
    }
}
