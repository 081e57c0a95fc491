using System;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using RelayCommand = GalaSoft.MvvmLight.CommandWpf.RelayCommand;
using VisualVELRALIX.ServicioAutentificacion;
using VisualVELRALIX.Models;
using System.ComponentModel;

namespace VisualVELRALIX.ViewModels
{
    public class LoggingViewModel : WorkspaceViewModel
    {
        private const string SinUsuario = "Sin usuario activo...";
        private const string ConUsuario = "Bienvenido @Usuario!";

        //Este evento que solo lo escucha el MainWindowsViewModel,
        //indica al descargar y resetear todo los viewmodels, el inicio
        //de sesion del usuario para que muestre sus herramientas
        public event InicioSesionUsuarioDelegate InicioSesionUsuario;

        //Idem al anterior, este evento se lanza cuando se presia el 
        //Boton que comandas el cierre de sesion, aqui se notifica
        //a los viewmodels restantes que deben resetearce a 0
        //Tmbn aqui se da al usuario activo como parametro, por si el
        //viewmodel en cuestion deba guardar algo a archivo, necesitaria
        //el nombre de usuario
        public event CerroSesionUsuarioDelegate CerroSesionUsuario;

        private const string BloqueadoPropertyName = "Bloqueado";
        private bool _bloqueado = false;
        private const string UsuarioActivoPropertyName = "UsuarioActivo";
        private UsuarioModel _usuarioActivo = null;

        public const string DetalleUsuarioPropertyName = "DetalleUsuario";
        private string _detalleUsuario = null;

        private IAutorizacionUsuarios ServicioAutentificacion;

        private bool _ingresando = false;

        public LoggingViewModel(IAutorizacionUsuarios ServicioAutentificacion)
        {
            this.ServicioAutentificacion = ServicioAutentificacion;

            // Add available commands
            this.DisplayName = "Inicio al Sistema";
            this.Usuario = new UsuarioModel();

            //No se ha logueado aun
            this.UsuarioActivo = null;

            IngresarCommand = new AsyncRelayCommand(
                        preIngresarCommand,
                        ingresarCommandAsync,
                        canIngresar,
                        ingresarCommandCompleto
                    );

            DesconectarCommand = new RelayCommand(desconectarCommand, canDesconectar);

            this.Bloqueado = false;

            //Sin usuario al instanciar el viewmodel
            DetalleUsuario = LoggingViewModel.SinUsuario;

            //El panel de inicio de sesion comienza vacio
            Usuario.Usuario = "";
            Usuario.Contrasena = "";
        }

        /// <summary>
        /// Las variables Usuario y UsuarioActivo de tipo USUARIO proviene de la DB
        /// y lo utiliza al momento de trabajar con la aplicacion, puesto que Usuario.USUARIO
        /// y Usuario.Contraseña se utilizan para implementar atributos el Panel de Inicio de Sesion
        /// no me traia muchas pendejadas en la DB, y Usuario sin iniciar sesion es null, cambie el codigo
        /// en el CanIngresar,Ingresa, etc
        /// </summary>
        public UsuarioModel Usuario { get; set; }

        public bool Bloqueado
        {
            get { return _bloqueado; }
            set
            {
                if (_bloqueado == value)
                    return;

                _bloqueado = value;

                // Update bindings, no broadcast
                RaisePropertyChanged(BloqueadoPropertyName);
            }
        }

        public UsuarioModel UsuarioActivo
        {
            get { return _usuarioActivo; }
            set
            {
                if (_usuarioActivo == value)
                    return;

                _usuarioActivo = value;

                // Update bindings, no broadcast
                RaisePropertyChanged(UsuarioActivoPropertyName);

                if (value != null)
                {
                    EstaLoggeado = true;
                    DetalleUsuario = LoggingViewModel.ConUsuario.Replace("@Usuario", value.Usuario);
                }
                else
                {
                    EstaLoggeado = false;
                    DetalleUsuario = LoggingViewModel.SinUsuario;
                }
            }
        }
        public string DetalleUsuario
        {
            get
            {
                return _detalleUsuario;
            }
            set
            {
                if (_detalleUsuario == value)
                    return;

                _detalleUsuario = value;

                // Update bindings, no broadcast
                RaisePropertyChanged(DetalleUsuarioPropertyName);
            }
        }

        public bool EstaLoggeado {
            get {
                return _usuarioActivo != null;
            }
            set {
                RaisePropertyChanged("EstaLoggeado");
            }
        }

        /// <summary>
        /// Deshabilitar o Habilitar boton de ingreso:
        /// Durante el inicio de sesion presento inconvenientes, como ej:
        /// Comprobar que los campos de texto no esten vacios, 
        /// puede valer la contraseña con un espacio en blanco, 
        /// y me cuente que hay un espacio en blanco, ademas comprueba 
        /// en la Base de datos, los roles.
        /// Por estas causas, la interfaz se bloquea con un evento async
        /// y su respectivo acutalizacion de la vista del login con el ProgressRing
        /// Evitando. ademas el boton de logout lockeado.
        /// </summary>
        public bool Ingresando
        {
            get
            {
                return _ingresando;
            }
            set
            {
                if (_ingresando == value)
                    return;

                _ingresando = value;
                RaisePropertyChanged("Ingresando");
            }
        }

        public AsyncRelayCommand IngresarCommand { get; private set; }

        //--Task Commands---
        private void preIngresarCommand()
        {
            Ingresando = true;
            GC.Collect();
        }
        private void ingresarCommandAsync(DoWorkEventArgs e)
        {
            if (ServicioAutentificacion.Login(Usuario.Usuario, Usuario.Contrasena, true))
                e.Result = new UsuarioModel()
                {
                    Usuario = Usuario.Usuario,
                    Roles = ServicioAutentificacion.GetRolesForCurrentUser()
                };
            else
                e.Result = "Nombre o contraseña invalidos";
        }
        private void ingresarCommandCompleto(object e)
        {
            if (e is string)
            {
                MessageBox.Show(e as string, "Ingresando...", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else if (e is UsuarioModel)
            {
                UsuarioActivo = e as UsuarioModel;

                if (InicioSesionUsuario != null)
                    this.InicioSesionUsuario(UsuarioActivo.Usuario, UsuarioActivo.RolPrincipal);
            }
            Ingresando = false;
        }

        private bool canIngresar()
        {
            return Usuario != null && !String.IsNullOrEmpty(Usuario.Contrasena) && !String.IsNullOrEmpty(Usuario.Usuario);
        }
        //-----------------------------------------------------

        public RelayCommand DesconectarCommand { get; private set; }
        private void desconectarCommand()
        {
            if (UsuarioActivo == null)
                return;

            try
            {
                if (ServicioAutentificacion != null)
                    ServicioAutentificacion.Logout();
            }
            catch (Exception)
            {
            }
            finally
            {
                string usuarioPrevioLogout = UsuarioActivo.Usuario;
                UsuarioActivo = null;

                if (CerroSesionUsuario != null)
                    this.CerroSesionUsuario(usuarioPrevioLogout);
            }
        }

        /// <summary>
        /// Para Dispose
        /// </summary>
        internal void DesconectarInterno()
        {
            desconectarCommand();
        }

        private bool canDesconectar()
        {
            if (UsuarioActivo != null)
                return true;
            else
                return false;
        }

        protected override void Dispose(bool disposing)
        {
            desconectarCommand();

            if (ViewModelLocator.IsDisposing)
                base.Dispose(disposing);
        }
    }
}
