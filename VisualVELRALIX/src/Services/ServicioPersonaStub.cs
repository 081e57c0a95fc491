using VisualVELRALIX.Models;
using GalaSoft.MvvmLight;
using VisualVELRALIX.Infrastructure.Environment;
using VisualVELRALIX.Views;
using System.Windows.Controls.DataVisualization.Charting;
using GalaSoft.MvvmLight.Command;
using VisualVELRALIX.Infrastructure;
using System.Windows;
using System.Xml.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Timers;
using System.Net.NetworkInformation;

namespace VisualVELRALIX.Services
{   
    /// <summary>
    /// Stub para poder realzar el testing de la vista, esta clase en lugar
    /// de comunicarse con el servicio, retorna datos falsos
    /// </summary>
    public class ServicioPersonaStub : ServicioPersona.IRESTServicioPersona
    {
        /// <summary>
        /// Does nothing, so a service test made through the stub always succeeds.
        /// </summary>
        public void PruebaDelServicio()
        {
        }

        /// <summary>
        /// Always returns a single person named "Prueba Nombre", whatever prefix, skip count or
        /// amount is requested.
        /// </summary>
        public ServicioPersona.Persona[] GetAllPersonas(string ComienzaCon, int Saltea, int Cantidad)
        {
            ServicioPersona.Persona pvalor = new ServicioPersona.Persona();
            pvalor.Nombre = "Prueba Nombre";
            ServicioPersona.Persona[] retorno = { pvalor };
            return retorno;
        }

        /// <summary>
        /// Returns 0 at once, without any long-running work.
        /// </summary>
        public int EjecutaProcesoMuyLargo()
        {
            return 0;
        }
    }
}
