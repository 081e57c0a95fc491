/*
 * Turns exceptions into feedback for the user. Service errors go to an error-handling view model,
 * and its outcome is passed on through the ResolvioExcepcion event. Other errors are shown in a
 * message box. Permission errors are explained by taking a method name from the stack trace,
 * asking the user service which permissions that method needs, and showing them beside the active
 * user's roles.
 */
using System;
using VisualVELRALIX.ViewModels;
using System.Windows;
using VisualVELRALIX.ServicioAutentificacion;

namespace VisualVELRALIX.Services
{
    public class HandleExceptionService : IHandleExceptionService
    {        
        IHandleWCFExceptionViewModel _errorHandleViewModel;
        IAutorizacionUsuarios _servicioUsuarios = null;
        LoggingViewModel _logging = null;

        public event ResolvioExcepcionDelegate ResolvioExcepcion;

        public HandleExceptionService(IHandleWCFExceptionViewModel ErrorHandleViewModel, LoggingViewModel Logging, IAutorizacionUsuarios ServicioUsuarios)
        {
            _errorHandleViewModel = ErrorHandleViewModel;
            _logging = Logging;
            _servicioUsuarios = ServicioUsuarios;
        }
        
        public void HandleWCFException(Exception Ex)
        {
            // The handler is subscribed on each call and removed when the view model reports back,
            // so one report is relayed per error.
            _errorHandleViewModel.ResolvioExcepcion += this.errorHandleViewModel_ResolvioExcepcion;
            _errorHandleViewModel.RecibirError(Ex);
        }

        void errorHandleViewModel_ResolvioExcepcion(bool Resolvio)
        {
            _errorHandleViewModel.ResolvioExcepcion -= this.errorHandleViewModel_ResolvioExcepcion;
            
            if (ResolvioExcepcion != null)
                ResolvioExcepcion(Resolvio);
        }

        public void HandleException(Exception Ex)
        {
            System.Windows.MessageBox.Show(Ex.Message, "Error...", MessageBoxButton.OK, MessageBoxImage.Hand);            
        }

        public void HandlePermisionException(Exception Ex)
        {            
            string PermisosNecesarios = "NO IMFORMADO!";
            string Mensaje = Ex.StackTrace;
            // Takes the text after the first dot that follows "REST", up to the next "(". For a
            // frame such as "at Cliente.RESTProductos.GetAll(Int32)", "REST" sits at
            // RESTProductos, the next dot ends it, and Contenido becomes "GetAll".
            int PosInicio = Mensaje.IndexOf("REST");
            PosInicio = Mensaje.IndexOf('.', PosInicio + 1) + 1;            
            int Hasta = Mensaje.IndexOf('(', PosInicio);
            string Contenido = Mensaje.Substring(PosInicio, Hasta - PosInicio);

            try
            {
                // If this lookup throws, the message keeps the default text in PermisosNecesarios.
                PermisosNecesarios = _servicioUsuarios.getPermisosParaMetodo(Contenido);
            }
            catch (Exception)
            {
                //Se usa el valor por defecto                
            }

            string RolesDelUsuario = _logging.UsuarioActivo.getRoles();

            string MsgAuxiliar = "No tiene los permisos para acceder a esta opción, consulte al Administrador.\n" + "Usted tiene permisos de: " + RolesDelUsuario + " pero necesita de: " + PermisosNecesarios + " para usar esta opción." + "\n" + Ex.Message;
            System.Windows.MessageBox.Show(MsgAuxiliar, "Se detecto acceso no autorizado...", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }
}
