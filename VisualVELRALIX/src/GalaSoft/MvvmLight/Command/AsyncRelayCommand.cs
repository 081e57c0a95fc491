using System;
using System.ComponentModel;
using System.Windows.Input;
using GalaSoft.MvvmLight.Threading;

namespace GalaSoft.MvvmLight.Command
{
    /// <summary>
    /// Runs an action once on a BackgroundWorker and hands its e.Result to the completed action on
    /// the thread that executed the command. Execute, CanExecute and the way service errors reach
    /// the exception service, which can start the command again, are SleepRelayCommand's.
    /// </summary>
    public class AsyncRelayCommand : SleepRelayCommand
    {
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
            : base(preAction, canExecute)
        {
            _worker.DoWork += (object s, DoWorkEventArgs e) =>
                                {
                                    // Requery runs on the UI thread, whose controls hold the commands.
                                    DispatcherHelper.CheckBeginInvokeOnUI(CommandManager.InvalidateRequerySuggested);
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
    }
}
