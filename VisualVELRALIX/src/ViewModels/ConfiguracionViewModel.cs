using System;
using System.IO;
using GalaSoft.MvvmLight;
using VisualVELRALIX.Views;

namespace VisualVELRALIX.ViewModels
{
    #region Configuracion ViewModel

    /// <summary>
    /// Modelo para la vista de la configuracion de la aplicacion
    /// </summary>
    public class ConfiguracionViewModel : WorkspaceViewModel
    {
        #region Atributos

        private Services.IIOService _IOService;

        #endregion Atributos

        #region Propiedades

        /// <summary>
        /// Para acceder a las propiedades del archivo de configuracion infractor
        /// </summary>
        public Models.IConfiguracionPresentation Configuracion { get; private set; }

        #endregion Propiedades

        #region Constructor

        /// <summary>
        /// Constructor que obliga a pasarle como parametros los servicios necesarios
        /// </summary>
        /// <param name="IOService">Servicio de entrada/salida por interfaz</param>
        public ConfiguracionViewModel(Services.IIOService IOService, Models.IConfiguracionPresentation Configuracion)
        {
            _IOService = IOService;

            // Save is enabled only while Configuracion.HayCambios is true.
            GuardarConfiguracionCommand = new GalaSoft.MvvmLight.Command.RelayCommandHandleWCFException(guardarConfiguracionCommand, canGuardarConfiguracion);
            CerrarConfiguracionCommand = new GalaSoft.MvvmLight.Command.RelayCommandHandleWCFException(cerrarConfiguracionCommand);

            ExaminarIconoCommand = new GalaSoft.MvvmLight.Command.RelayCommandHandleWCFException(examinarIconoCommand);

            this.Configuracion = Configuracion;
        }

        #endregion Constructor

        #region Comandos

        /// <summary>
        /// Obtiene el comando que permite realizar un examinar archivos del icono de la aplicacion
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommandHandleWCFException ExaminarIconoCommand { get; private set; }

        /// <summary>
        /// Procedimiento que ejecuta el comando de examinar el icono de la aplicacion
        /// </summary>
        private void examinarIconoCommand()
        {
            FileInfo ArchivoInfo;
            // The dialog opens in the application's own folder and filters for .png; the icon
            // changes only when the user accepts a file.
            if (_IOService.OpenFileDialog(ViewModelLocator.UbicacionAplicacion.DirectoryName, ".png", out ArchivoInfo))
                Configuracion.IconoAplicacion = new System.Windows.Media.Imaging.BitmapImage(new Uri(ArchivoInfo.FullName));
        }

        /// <summary>
        /// Obtiene el comando que nos permite realizar la grabacion de la configuracion
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommandHandleWCFException GuardarConfiguracionCommand { get; private set; }

        /// <summary>
        /// Saves the pending changes, re-establishes the server connection if the server route
        /// changed, then runs the close procedure.
        /// </summary>
        private void guardarConfiguracionCommand()
        {
            // Read before GrabarCambios so the decision uses the pending changes, whatever saving
            // does to the flag afterwards.
            bool cambioLaRuta = Configuracion.CambioRutaServidor;
            Configuracion.GrabarCambios();
            // Only a changed server route triggers EstablecerServidor; other setting changes are
            // saved without reconnecting.
            if (cambioLaRuta) ViewModelLocator.InstanciaActual.EstablecerServidor();
            cerrarConfiguracionCommand();
        }

        /// <summary>
        /// Per el command para saber cuando habilitar o desahibilitar el GuardarConfiguracionCommand
        /// </summary>
        /// <returns>Si existen cambios o no</returns>
        private bool canGuardarConfiguracion()
        {
            // Decides whether the save command can run; false means nothing to save.
            return Configuracion.HayCambios;
        }

        /// <summary>
        /// El comando que se inicia cuando se selecciona el cerrar configuracion
        /// y realiza la accion de cerrado, en esta instancia no hace nada de momento
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommandHandleWCFException CerrarConfiguracionCommand { get; private set; }

        /// <summary>
        /// Procedimiento que se ejecuta cuando se produce la orden de cerrar la configuracion
        /// </summary>
        private void cerrarConfiguracionCommand()
        {

        }
        #endregion Comandos
    }

    #endregion Configuracion ViewModel
}
