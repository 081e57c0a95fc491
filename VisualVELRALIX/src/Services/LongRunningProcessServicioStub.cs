/*
 * Implements the long-running process contract with no work behind it; starting and removing do
 * nothing.
 */
using VisualVELRALIX.ServicioProcesosLargos;

namespace VisualVELRALIX.Services
{
    /// <summary>
    /// Design-time long-running process service. Every process is already finished.
    /// </summary>
    public class LongRunningProcessServicioStub : ILongRunningProcessServicio
    {
        public void IniciarServicio()
        {
        }

        public LongRunningProcessItem ObtenerProcesoItem(int ID)
        {
            // Any ID gets a finished item with a one-second suggested poll interval.
            return new LongRunningProcessItem() { Finalizo = true, SegundosPullingSugerido = 1 };
        }

        public void QuitarProcesoMuyLargoFinalizado(int ID)
        {
        }
    }
}
