using System;
using System.Windows.Input;
using System.ServiceModel.Security;
using System.ServiceModel;
using GalaSoft.MvvmLight.Threading;
using VisualVELRALIX.Services;
using VisualVELRALIX.ViewModels;

namespace GalaSoft.MvvmLight.Command
{
    /// <summary>
    /// Clase encargada de manejar excepciones referidas a problemas con los servicios.
    /// </summary>
    public class RelayCommandHandleWCFException : ICommand
    {
        /// <summary>
        /// Metodo a ejecutar.
        /// </summary>
        readonly Action _execute;
        
        /// <summary>
        /// Metodo que verifica si se puede ejecutar. Predicate
        /// </summary>
        readonly Func<bool> _canExecute;
        
        /// <summary>
        /// Evento que envia a ejecutar el metodo enviado.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { if (this._canExecute != null) { CommandManager.RequerySuggested += value; } } remove { if (this._canExecute != null) { CommandManager.RequerySuggested -= value; } } }
        
        /// <summary>
        /// Constructor que envia la accion a ejecutar.
        /// </summary>
        /// <param name="Ejecutar">Metodo a ejecutar.</param>
        public RelayCommandHandleWCFException(Action Ejecutar) : this(Ejecutar, null) { }
        
        /// <summary>
        /// Constructor que envia la accion a ejecutar y el metodo que dice si se ejecuta.
        /// </summary>
        /// <param name="execute">Accion a ejecutar.</param>
        /// <param name="canExecute">Predicate que determina si permite ejecutar la accion enviada en execute.</param>
        public RelayCommandHandleWCFException(Action execute, Func<bool> canExecute)
        {
            // A null action fails at construction rather than at the first Execute.
            if (execute == null) throw new ArgumentNullException("execute");
            this._execute = execute;
            this._canExecute = canExecute;
        }
        
        /// <summary>
        /// Metodo que lanza el envio del metodo que indica si se puede ejecutar la accion enviada.
        /// </summary>
        public void RaiseCanExecuteChanged() { CommandManager.InvalidateRequerySuggested(); }
        
        /// <summary>
        /// Determina si el metodo se puede ejecutar.
        /// </summary>
        /// <param name="parameter">Parametro a evaluar.</param>
        /// <returns>True: Se puede ejecutar. - False: No se puede ejecutar.</returns>
        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter) { return this._canExecute == null || this._canExecute(); }

        /// <summary>
        /// Ejecuta la accion enviada en el constructor sin manejar la excepcion.
        /// </summary>
        public void ExecuteSinHandle()
        {
            // Exceptions reach the caller, and no rerun is arranged.
            this._execute();
        }

        /// <summary>
        /// Metodo que ejecuta la accion enviada en el constructor y captura la excepcion.
        /// </summary>
        public void Execute() { this.Execute(null); }

        /// <summary>
        /// Metodo que ejecuta la accion enviada en el constructor controlando la excepcion y envia errores en la invocación al servicio.
        /// </summary>
        /// <param name="parameter">No utilizado.</param>
        public void Execute(object parameter)
        {
            // Resolved before the action runs, so a failure to resolve is not caught below.
            var servicioEx = ViewModelLocator.Resolver<IHandleExceptionService>();

            try
            {
                this._execute();
            }
            catch (EndpointNotFoundException ex)
            {
                // Subscribes before reporting, so the command can run again once the handler
                // reports the outcome.
                servicioEx.ResolvioExcepcion += new ResolvioExcepcionDelegate(servicioEx_ResolvioExcepcion);
                servicioEx.HandleWCFException(ex);
            }
            catch (TimeoutException ex)
            {
                servicioEx.ResolvioExcepcion += new ResolvioExcepcionDelegate(servicioEx_ResolvioExcepcion);
                servicioEx.HandleWCFException(ex);
            }
            catch (ServerTooBusyException ex)
            {
                servicioEx.ResolvioExcepcion += new ResolvioExcepcionDelegate(servicioEx_ResolvioExcepcion);
                servicioEx.HandleWCFException(ex);
            }
            catch (ServiceActivationException ex)
            {
                // Activation failures are reported without subscribing, so the command is not run
                // again.
                servicioEx.HandleException(ex);
            }
            catch (SecurityAccessDeniedException ex)
            {
                // Permission failures go to their own handler and are never retried.
                servicioEx.HandlePermisionException(ex);
            }
            catch (CommunicationException ex)
            {
                // Catches the remaining CommunicationException types. The subtypes above must stay
                // before it, or they would be handled here and retried.
                servicioEx.ResolvioExcepcion += new ResolvioExcepcionDelegate(servicioEx_ResolvioExcepcion);
                servicioEx.HandleWCFException(ex);
            }
            catch (Exception ex)
            {
                servicioEx.HandleException(ex);
            }
        }

        void servicioEx_ResolvioExcepcion(bool Resolvio)
        {
            // Removes the subscription before retrying, so each report reruns at most once.
            // Removal only matches if the resolver returns the instance that was subscribed to.
            ViewModelLocator.Resolver<IHandleExceptionService>().ResolvioExcepcion -= new ResolvioExcepcionDelegate(servicioEx_ResolvioExcepcion);

            // Invoke waits while the command reruns on the UI thread. Another connection failure
            // subscribes again, and a false result drops the command.
            if (Resolvio) DispatcherHelper.UIDispatcher.Invoke(new Action(this.Execute));
        }
    }
}
