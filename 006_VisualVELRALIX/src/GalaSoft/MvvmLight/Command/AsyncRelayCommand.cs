using System;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Windows.Input;
using GalaSoft.MvvmLight.Threading;
using VisualVELRALIX.Services;
using VisualVELRALIX.ViewModels;

namespace GalaSoft.MvvmLight.Command
{
    /// <summary>
    /// Runs an action once on a BackgroundWorker and hands its e.Result to the completed action on
    /// the thread that executed the command. Service errors go to the exception service, which can
    /// start the command again.
    /// </summary>
    public class AsyncRelayCommand : ICommand
    {
        #region private
        private BackgroundWorker _worker = new BackgroundWorker();
        private Action _preAction = null;
        private Func<bool> _canExecute = null;
        #endregion

        #region constructores
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="action">Accion a ejecutar en segundo plano, deja su resultado en e.Result</param>
        /// <param name="canExecute">Condiciones para ejecutar la accion</param>
        /// <param name="completed">Accion que recibe e.Result al terminar</param>
        public AsyncRelayCommand(Action<DoWorkEventArgs> action, Func<bool> canExecute = null, Action<object> completed = null)
            : this(null, action, canExecute, completed)
        {
        }

        public AsyncRelayCommand(Action preAction, Action<DoWorkEventArgs> action, Func<bool> canExecute = null, Action<object> completed = null)
        {
            _preAction = preAction;
            _canExecute = canExecute;
            _worker.DoWork += (object s, DoWorkEventArgs e) =>
                                {
                                    CommandManager.InvalidateRequerySuggested();
                                    action.Invoke(e);
                                };
            _worker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs e) =>
                                {
                                    CommandManager.InvalidateRequerySuggested();
                                    // An error never reaches completed: e.Result would throw.
                                    if (e.Error != null)
                                        HandleException(e.Error);
                                    else if (completed != null)
                                        completed(e.Result);
                                };
        }
        #endregion

        #region eventos
        /// <summary>
        /// Sends the error to the exception service like SleepRelayCommand: connection problems
        /// subscribe for a rerun, activation and permission errors do not.
        /// </summary>
        private void HandleException(Exception Ex)
        {
            IHandleExceptionService servicioEx = ViewModelLocator.Resolver<IHandleExceptionService>();

            if (Ex is ServiceActivationException)
                servicioEx.HandleException(Ex);
            else if (Ex is SecurityAccessDeniedException)
                servicioEx.HandlePermisionException(Ex);
            else if (Ex is CommunicationException || Ex is TimeoutException)
            {
                servicioEx.ResolvioExcepcion += new ResolvioExcepcionDelegate(servicioEx_ResolvioExcepcion);
                servicioEx.HandleWCFException(Ex);
            }
            else
                servicioEx.HandleException(Ex);
        }

        private void servicioEx_ResolvioExcepcion(bool Resolvio)
        {
            ViewModelLocator.Resolver<IHandleExceptionService>().ResolvioExcepcion -= new ResolvioExcepcionDelegate(servicioEx_ResolvioExcepcion);

            if (Resolvio)
                DispatcherHelper.UIDispatcher.Invoke(new Action(Execute));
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

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute()
        {
            this.Execute(null);
        }

        public void Execute(object parameter)
        {
            if (!_worker.IsBusy)
            {
                if (_preAction != null)
                    _preAction();

                // The parameter reaches the action as e.Argument.
                _worker.RunWorkerAsync(parameter);
            }
        }
        #endregion
    }
}
