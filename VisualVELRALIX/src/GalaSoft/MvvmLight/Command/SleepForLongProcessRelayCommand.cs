/*
 * Polls a long-running process on a background worker and reports each snapshot to the UI until
 * the service marks it finished. The constructor resolves the process service and fetches the item
 * once to read its suggested polling interval. It then attaches a DoWork loop that fetches the
 * item again, invokes Avisar on the UI dispatcher and sleeps between passes. Execution,
 * cancellation and error routing come from the base SleepRelayCommand.
 */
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
    public class SleepForLongProcessRelayCommand : SleepRelayCommand
    {
        #region private
        private ILongRunningProcessServicio ServicioProcesosLargos;
        private LongRunningProcessItem procesoLargo;
        #endregion

        #region constructores
        public SleepForLongProcessRelayCommand(int IDProcesoLargo, Action<LongRunningProcessItem> Avisar)
        {
            ServicioProcesosLargos = ViewModelLocator.Resolver<ILongRunningProcessServicio>();
            procesoLargo = ServicioProcesosLargos.ObtenerProcesoItem(IDProcesoLargo);

            // SegundosPullingSugerido is in seconds, so a value of 5 becomes a 5000 ms sleep
            // between polls; the loop fetches the item again, so this first fetch only supplies
            // the interval.
            _tiempoSleep = procesoLargo.SegundosPullingSugerido * 1000;

            _worker.DoWork += (object s, DoWorkEventArgs e) =>
            {
                // Requery runs on the UI thread, whose controls hold the commands.
                DispatcherHelper.CheckBeginInvokeOnUI(CommandManager.InvalidateRequerySuggested);
                try
                {

                    while (true)
                    {
                        procesoLargo = ServicioProcesosLargos.ObtenerProcesoItem(IDProcesoLargo);
                        //Si finalizó cancelo el proceso
                        if (procesoLargo.Finalizo)
                        {
                            // A finished process ends the loop before Avisar runs, so the UI
                            // receives no notice for the final, finished snapshot.
                            e.Cancel = true;
                            break;
                        }

                        // Invoke blocks the worker until Avisar has run on the UI thread, so the
                        // next poll never overlaps it.
                        DispatcherHelper.UIDispatcher.Invoke(Avisar, procesoLargo);

                        if (e.Cancel || _worker.CancellationPending)
                        {
                            break;
                        }
                        else
                        {
                            Thread.Sleep(_tiempoSleep);
                        }
                    }

                }
                catch (Exception Ex)
                {
                    if (DispatcherHelper.UIDispatcher == null)
                        HandleException(Ex);
                    else
                        DispatcherHelper.UIDispatcher.Invoke(new Action<Exception>(HandleException), Ex);
                }
            };
        }
        #endregion
    }
}
