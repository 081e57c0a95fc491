/*
 * Builds the main window from its XAML, disposes the view-model locator as soon as the window
 * begins closing, and extends the glass frame over the whole window only when full hardware
 * acceleration is reported.
 */
using System;
using System.Windows;
using VisualVELRALIX.ViewModels;
using VisualVELRALIX.Services;
using GalaSoft.MvvmLight.Threading;
using GalaSoft.MvvmLight.Command;
using VisualVELRALIX.Infrastructure.Environment;
using SymeNix.WPFControles;
using GalaSoft.MvvmLight.Messaging;


namespace VisualVELRALIX
{
    /// <summary>
    /// Interaction logic for VentanaPrincipalView.xaml
    /// </summary>
    public partial class VentanaPrincipalView : Window
    {
        public VentanaPrincipalView()
        {
            InitializeComponent();

            this.Closing += (s, e) => ViewModelLocator.Dispose();
        }

        #region Metodos
        /// <summary>
        /// Runs once the native window handle exists, so the glass frame can be applied to it; a
        /// Thickness of -1 asks for glass over the entire window.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            //Esto implica fallas en video con elementos 3d
            if (Ambiente.Hardware.TipoDeAceleracionHardware == TipoDeAceleracionHW.Completa) GlassHelper.ExtendGlassFrame(this, new Thickness(-1));
        }
        #endregion
    }
}
