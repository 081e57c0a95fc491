/*
 * Example WPF window that binds three fixed rows to the grid and extends the glass frame once the
 * window has a native handle. After loading, it points the image showcase at the folder passed on
 * the command line and starts showcase mode 3. The button toggles the 3D border between collapsed
 * and expanded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using SymeNix.WPFControles;

namespace WPFControlesEjemplo
{
    /// <summary>
    /// Una ventana con los controles de SymeNix.WPFControles; el muestrario recorre la carpeta
    /// indicada en la linea de comandos.
    /// </summary>
    public partial class VentanaEjemplo : Window
    {
        public class Fila { public string Codigo { get; set; } public string Nombre { get; set; } }

        public VentanaEjemplo(string CarpetaMuestrario)
        {
            InitializeComponent();
            Grilla.DataContext = new List<Fila>
            {
                new Fila { Codigo = "001", Nombre = "Ana" },
                new Fila { Codigo = "002", Nombre = "Luis" },
                new Fila { Codigo = "003", Nombre = "Marta" }
            };
            // SourceInitialized is the first point at which the window has a native handle to
            // extend the frame on; -1 is passed for every side.
            SourceInitialized += (S, E) => GlassHelper.ExtendGlassFrame(this, new Thickness(-1));
            Loaded += (S, E) =>
            {
                // With no folder argument the showcase is left unconfigured.
                if (CarpetaMuestrario == null) return;
                Muestrario.RutaImagenes = new DirectoryInfo(CarpetaMuestrario);
                Muestrario.ModoMuestrario(3);
            };
        }

        private void Colapsar_Click(object sender, RoutedEventArgs e)
        {
            // Each click flips the current value, so repeated clicks alternate between collapsed
            // and expanded.
            Borde3D.Colapsar = !Borde3D.Colapsar;
        }

        [STAThread]
        static void Main(string[] args)
        {
            new Application().Run(new VentanaEjemplo(args.Length > 0 ? args[0] : null));
        }
    }
}
