/*
 * Starts a program from a given folder with Visual Basic's Interaction.Shell, minimized and
 * without focus, either blocking until it ends or in the background. In the background case, the
 * process's Exited event raises ProcesoTermino with the exit code. When a duration was given, a
 * separate thread also raises ProcesoProgreso with an elapsed-time percentage.
 * TerminarChequeoProceso sets a flag read by both, which stops the polling thread and suppresses
 * the end notice.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace SymeNix.Archivos
{
    public class EjecutablePIF
    {
        public event ProcesoTerminoDelegate ProcesoTermino;
        public event ProcesoProgresoDelegate ProcesoProgreso;

        private bool _AvisaTerminacionPif = true;
        private bool _TerminarChequeoProceso = false;
        /// <summary>
        /// Expected duration in seconds; -1 means unknown, which disables progress tracking.
        /// </summary>
        private int _TotalSegundo = -1;
        private int _PorcentajeRealizado = 0;
        
        private string _Archivo, _Parametros, _Carpeta,_Nombre;
        private DateTime _ComenzoProceso;

        [DllImport("user32", SetLastError = true)]
        static extern int FindWindowA(string lpClassName, string lpWindowName);

        public EjecutablePIF(string  Archivo, string Parametros, string Carpeta)
        {
            _Archivo = Archivo;
            // The file must exist under Carpeta when the object is built. _Nombre keeps only its
            // file name for messages.
            FileInfo F = new FileInfo(Path.Combine(Carpeta, _Archivo));
            if (!F.Exists) throw new Exception("El icono .pif '" + Archivo + "' no se encuentra!!!");
            _Nombre = F.Name;
            _Parametros = Parametros;
            _Carpeta = Carpeta;
        }

        public EjecutablePIF(string Archivo, string Parametros, string Carpeta, int DuracionProcesoPif)
        {
            _Archivo = Archivo;
            FileInfo F = new FileInfo(Path.Combine(Carpeta, _Archivo));
            if (!F.Exists) throw new Exception("El icono .pif '" + Archivo + "' no se encuentra!!!");
            _Nombre = F.Name;
            _Parametros = Parametros;
            _Carpeta = Carpeta;
            // Minutes become seconds: a duration of 5 gives 300.
            _TotalSegundo = DuracionProcesoPif * 60;
        }

       

        public void TerminarChequeoProceso()
        {
            _TerminarChequeoProceso = true;
        }

        public void Comenzar()
        {
            _TerminarChequeoProceso = false;
            Ejecutar();
        }

        public void ComenzarYEsperar()
        {
            try
            {
                try
                {
                    // Changes the process-wide current directory so the program starts in Carpeta.
                    // A failure is ignored, and the program then runs from whatever directory is
                    // current.
                    System.IO.Directory.SetCurrentDirectory(_Carpeta);
                }
                catch (Exception) { }
                int Proceso = Microsoft.VisualBasic.Interaction.Shell(_Archivo + " " + _Parametros, Microsoft.VisualBasic.AppWinStyle.MinimizedNoFocus, true, 90 * 60 * 1000);
                // With waiting on, Shell returns zero when the program ends within the 90-minute
                // timeout, so a non-zero value means it was still running.
                if (Proceso != 0) throw new Exception("Error al Ejecutar el Archivo: " + _Archivo);
            }
            catch (Exception e)
            {
                throw new Exception("No se puede Ejecutar: " + _Archivo + "\n" + e.Message);
            }
        }

        private void Ejecutar()
        {
            try
            {
                try
                {
                    System.IO.Directory.SetCurrentDirectory(_Carpeta);
                }
                catch (Exception) { }
                int Proceso = Microsoft.VisualBasic.Interaction.Shell(_Archivo + " " + _Parametros, Microsoft.VisualBasic.AppWinStyle.MinimizedNoFocus, false, -1);
                try
                {
                    // Shell without waiting returns the process ID. If that process cannot be
                    // found, for example because it has already ended, the failure is reported as
                    // started but unmonitored, and the outer catch wraps it again.
                    System.Diagnostics.Process P = System.Diagnostics.Process.GetProcessById(Proceso);
                    
                    // Exited is raised only with EnableRaisingEvents set.
                    P.EnableRaisingEvents = true;
                    P.Exited += new EventHandler(EjecutablePIF_Exited);
                    if (_TotalSegundo > 0)
                    {
                        _ComenzoProceso = DateTime.Now;
                        System.Threading.Thread t = new System.Threading.Thread(AvisarCuandoTermina);
                        t.Name = "Ejecucion PIF, controlando el progreso del proceso";
                        t.Start(P);    
                    }
                }
                catch (Exception) { throw new Exception("La Aplicación '" + _Nombre + " inicio pero no se podra controlar cuando termine"); }
            }
            catch (Exception e)
            {
                throw new Exception("No se puede Ejecutar: " + _Archivo +"\n"+ e.Message);
            }
        }

        private void EjecutablePIF_Exited(object sender, EventArgs e)
        {
            if (!_TerminarChequeoProceso &&  _AvisaTerminacionPif && ProcesoTermino != null) ProcesoTermino(this, ((System.Diagnostics.Process)sender).ExitCode);
        }

        private void AvisarCuandoTermina(object OProceso)
        {
            System.Diagnostics.Process P = (System.Diagnostics.Process) OProceso;
            while (!P.HasExited && !_TerminarChequeoProceso)
            {
                System.Threading.Thread.Sleep(500);
                if (_TotalSegundo > 0 && ProcesoProgreso != null)
                {
                    int Tiempo = (int)DateTime.Now.Subtract(_ComenzoProceso).TotalSeconds;
                    // Percent of the expected duration elapsed, capped at 100: 45 seconds into a
                    // 300-second run gives 15. Only changes are reported.
                    int TiempoConvertido = Math.Min(100, Tiempo * 100 / _TotalSegundo);
                    if (TiempoConvertido != _PorcentajeRealizado)
                    {
                        _PorcentajeRealizado = TiempoConvertido;
                        ProcesoProgreso(this, _PorcentajeRealizado);
                    }
                }
            }
        }

        public bool AvisaTerminacionPif
        {
            get { return _AvisaTerminacionPif; }
            set { _AvisaTerminacionPif = value; }
        }

    }
}
