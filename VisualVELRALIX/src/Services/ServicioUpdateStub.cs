/*
 * Answers IServicioUpdate with fixed results: no front-end files, nothing to update, and the
 * requested file handed back. The locator registers it in design mode in place of the WCF client.
 */
using System.ServiceModel;
using System.Timers;
using VisualVELRALIX.ServicioUpdate;

namespace VisualVELRALIX.Services
{
    public class ServicioUpdateStub : IServicioUpdate
    {
        #region Constructor

        public ServicioUpdateStub()
        {
        }

        #endregion

        #region Implementaciones del UpdateService
        #region Metodos
        public ArchivoUpdate[] GetTodosLosArchivosFrontend()
        {
            return new ArchivoUpdate[0];
        }
        public ArchivoUpdate GetArchivoFrontEnd(ArchivoUpdate Archivo)
        {
            // Returns the same object it received, unchanged.
            return Archivo;
        } 
        public bool HayArchivosParaActualizar()
        {
            return false;
        } 
        #endregion

        #endregion
    }
}
