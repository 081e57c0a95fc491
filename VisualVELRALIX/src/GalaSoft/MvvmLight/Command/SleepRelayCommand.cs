using System;
using System.Threading;
using GalaSoft.MvvmLight.Threading;
using System.ComponentModel;
using VisualVELRALIX.Services;
using VisualVELRALIX.ViewModels;
using System.ServiceModel;
using VisualVELRALIX.ServicioProcesosLargos;
using System.Windows.Input;

namespace GalaSoft.MvvmLight.Command
{
    /// <summary>
    /// Runs an action repeatedly on a BackgroundWorker, sleeping between passes, until the action
    /// sets e.Cancel. Service errors go to the exception service, which can start the command
    /// again.
    /// </summary>
    public class SleepRelayCommand : ICommand
    {
        #region private
        protected System.ComponentModel.BackgroundWorker _worker = new BackgroundWorker();
        protected int _tiempoSleep;
        #endregion

        #region Secuencia procedimientos
        private Action _preAction = null;
        private Func<bool> _canExecute = null;
        #endregion

        #region constructores
        /// <summary>
        /// For subclasses that attach their own DoWork loop. They must set _tiempoSleep themselves.
        /// </summary>
        internal SleepRelayCommand()
        {
        }

        /// <summary>
        /// For subclasses that attach their own DoWork but keep the pre-action and the conditions
        /// of the public constructors.
        /// </summary>
        internal SleepRelayCommand(Action preAction, Func<bool> canExecute)
        {
            _preAction = preAction;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="TiempoSleep">Tiempo a afluar entre las ejecución de la secuencia, en segundos</param>
        /// <param name="action">Secuencia acciones</param>
        /// <param name="canExecute">Condiciones para iniciar la secuencia</param>
        /// <param name="avisar">Accion para ser ejecutada al despertar, suministrado por el usuario, no hereda de este objeto</param>
        public SleepRelayCommand(int TiempoSleep, Action<DoWorkEventArgs> action, Func<bool> canExecute = null, Action<object> avisar = null)
            : this(TiempoSleep, null, action, canExecute, avisar)
        {
        }

        public SleepRelayCommand(int TiempoSleep, Action preAction, Action<DoWorkEventArgs> action, Func<bool> canExecute = null, Action<object> avisar = null)
        {
            // Seconds to milliseconds: 3 gives 3000. Values above 2147483 seconds overflow int.
            _tiempoSleep = TiempoSleep * 1000;

            _preAction = preAction;
            _worker.DoWork += (object s, DoWorkEventArgs e) =>
                                {
                                    // Requery runs on the UI thread, whose controls hold the commands.
                                    DispatcherHelper.CheckBeginInvokeOnUI(CommandManager.InvalidateRequerySuggested);
                                    try
                                    {

                                        // The loop ends when the action sets e.Cancel or, after
                                        // the current pass, when Cancel() was called.
                                        while (true)
                                        {
                                            //La logica para ejecutar
                                            action.Invoke(e);
                                            //Cuando sale de la secuencia le aviso a la interfaga grafica
                                            if (avisar != null)
                                                DispatcherHelper.UIDispatcher.Invoke(avisar, e);
                                            //Si llega el worker background con la señal cancelar, finalizo la secuencia, por fin!
                                            if (e.Cancel || _worker.CancellationPending)
                                            {
                                                // The UI is notified before this check, so the last
                                                // pass is still reported.
                                                break;
                                            }
                                            else
                                            {
                                                //Lo mando a dormir
                                                Thread.Sleep(_tiempoSleep);
                                            }
                                        }

                                    }
                                    catch (Exception Ex)
                                    {
                                        // Without a UI dispatcher, the error is handled on the
                                        // worker thread.
                                        if (DispatcherHelper.UIDispatcher == null)
                                            HandleException(Ex);
                                        else
                                            DispatcherHelper.UIDispatcher.Invoke(new Action<Exception>(HandleException), Ex);
                                    }
                                };

            _canExecute = canExecute;
        }
        #endregion

        #region eventos
        protected void HandleException(Exception Ex)
        {
            IHandleExceptionService servicioEx = ViewModelLocator.Resolver<IHandleExceptionService>();

            // The exception is rethrown only to dispatch on its type. Catch order matters:
            // EndpointNotFound, ServerTooBusy, ServiceActivation and SecurityAccessDenied all
            // derive from CommunicationException and must come before it. TimeoutException is not
            // a CommunicationException.
            try
            {
                throw Ex;
            }
            catch (EndpointNotFoundException ExWcf)
            {
                // If the service later reports the problem resolved, the command runs again.
                servicioEx.ResolvioExcepcion += new ResolvioExcepcionDelegate(servicioEx_ResolvioExcepcion);
                servicioEx.HandleWCFException(ExWcf);
            }
            catch (TimeoutException ExTimeout)
            {
                servicioEx.ResolvioExcepcion += new ResolvioExcepcionDelegate(servicioEx_ResolvioExcepcion);
                servicioEx.HandleWCFException(ExTimeout);
            }
            catch (ServerTooBusyException ExServer)
            {
                servicioEx.ResolvioExcepcion += new ResolvioExcepcionDelegate(servicioEx_ResolvioExcepcion);
                servicioEx.HandleWCFException(ExServer);
            }
            catch (ServiceActivationException ExWcfAct)
            {
                // Activation and access-denied errors do not subscribe, so they never trigger a
                // rerun.
                servicioEx.HandleException(ExWcfAct);
            }
            catch (System.ServiceModel.Security.SecurityAccessDeniedException ExAccess)
            {
                servicioEx.HandlePermisionException(ExAccess);
            }
            catch (System.ServiceModel.CommunicationException ExComm)
            {
                servicioEx.ResolvioExcepcion += new ResolvioExcepcionDelegate(servicioEx_ResolvioExcepcion);
                servicioEx.HandleWCFException(ExComm);
            }
            catch (Exception ExAny)
            {
                servicioEx.HandleException(ExAny);
            }
        }

        private void servicioEx_ResolvioExcepcion(bool Resolvio)
        {
            // A new delegate with the same target and method removes the earlier subscription, so
            // each subscription triggers at most one rerun.
            ViewModelLocator.Resolver<IHandleExceptionService>().ResolvioExcepcion -= new ResolvioExcepcionDelegate(servicioEx_ResolvioExcepcion);

            if (Resolvio)
            {
                DispatcherHelper.UIDispatcher.Invoke(new Action(Execute));
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Only requests cancellation. A running pass finishes first, and the loop stops before the
        /// next one.
        /// </summary>
        public void Cancel()
        {
            _worker.WorkerSupportsCancellation = true;
            if (_worker.IsBusy)
                _worker.CancelAsync();
        }
        #endregion

        #region ICommand implementation

        public bool CanExecute()
        {
            return this.CanExecute(null);
        }

        public bool CanExecute(object parameter)
        {
            // A busy worker disables the command, so only one run exists at a time.
            return _canExecute == null ? !_worker.IsBusy : !_worker.IsBusy && _canExecute();
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Raised whenever WPF re-queries commands, not by this class.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute()
        {
            this.Execute(null);
        }

        public void Execute(object parameter)
        {
            // Runs on every Execute, even when the worker is busy and no new run starts.
            if (_preAction != null)
                _preAction();

            // The parameter reaches the action as e.Argument.
            if (!_worker.IsBusy)
                _worker.RunWorkerAsync(parameter);
        }
        #endregion
    }
}
