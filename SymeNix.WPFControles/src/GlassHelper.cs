using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace SymeNix.WPFControles
{
    /// <summary>
    /// Extiende el marco de vidrio de Windows (DWM) dentro del area cliente de una ventana.
    /// </summary>
    public static class GlassHelper
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct MARGENES
        {
            public int Izquierdo, Derecho, Arriba, Abajo;
        }

        [DllImport("dwmapi.dll")]
        private static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGENES Margenes);

        [DllImport("dwmapi.dll")]
        private static extern int DwmIsCompositionEnabled(out bool Habilitado);

        /// <summary>
        /// Extiende el vidrio con los margenes indicados; -1 lo extiende a toda la ventana.
        /// Devuelve false, sin tocar la ventana, cuando DWM esta apagado o no existe.
        /// </summary>
        public static bool ExtendGlassFrame(Window Ventana, Thickness Margen)
        {
            try
            {
                bool Habilitado;
                if (DwmIsCompositionEnabled(out Habilitado) != 0 || !Habilitado) return false;

                IntPtr Handle = new WindowInteropHelper(Ventana).Handle;
                HwndSource Fuente = HwndSource.FromHwnd(Handle);
                if (Fuente == null) return false;

                MARGENES Margenes = new MARGENES
                {
                    Izquierdo = (int)Margen.Left,
                    Derecho = (int)Margen.Right,
                    Arriba = (int)Margen.Top,
                    Abajo = (int)Margen.Bottom
                };
                if (DwmExtendFrameIntoClientArea(Handle, ref Margenes) != 0) return false;

                // El fondo transparente, para WPF y para Win32, deja ver el vidrio
                Ventana.Background = Brushes.Transparent;
                Fuente.CompositionTarget.BackgroundColor = Colors.Transparent;
                return true;
            }
            catch (DllNotFoundException) { return false; }
            catch (EntryPointNotFoundException) { return false; }
        }
    }
}
