using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using VisualVELRALIX.Models;
using VisualVELRALIX.ServicioUpdate;
using VisualVELRALIX.ViewModels;
using System.IO;
using System.ServiceModel;

namespace VisualVELRALIX.Services
{
    public class UpdateControl
    {
        private static CancellationTokenSource Cancelar;
        private static UpdateControl _Servicio = null;

        #region NecessaryStack
        private IServicioUpdate Servicio;
        private Task TareaActualizacion;
        #endregion

        private ChecksumArchivo[] ArchivosLocales;
        private DirectoryInfo DirUpdate;

        public static void CrearServicioDeActualizacion()
        {
            if (_Servicio != null)
                return;

            _Servicio = new UpdateControl();
        }
        public static void CancelarServicioUpdate()
        {
            Cancelar.Cancel();
        }

        private UpdateControl()
        {
            Cancelar = new CancellationTokenSource();
            TareaActualizacion = new Task(ControlDeNuevosProgramas, Cancelar.Token);
            TareaActualizacion.Start();
        }

        private void ControlDeNuevosProgramas()
        {
            Servicio = ViewModelLocator.Resolver<IServicioUpdate>();

            DirUpdate = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update"));
            DirUpdate.Create();

            //Obtengo los archivos propios
            CrearListaArchivosLocales();
            while (!Cancelar.IsCancellationRequested)
            {
                if (VerificarNuevosArchivos())
                {
                    CerrarAplicacion();
                    return;
                }

                Thread.Sleep(60000);
            }
        }

        private void CerrarAplicacion()
        {
            var vmLog = ViewModelLocator.LoggingViewModel;
            vmLog.DesconectarInterno();

            //Un hernia mueve el area de comunica al dispacher
            //por que no cierra cuando hago Shutdown
            Environment.Exit(1);
        }

        private void CrearListaArchivosLocales()
        {
            List<ChecksumArchivo> ArchivosDirActual = new List<ChecksumArchivo>(10);
            DirectoryInfo dirActual = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            ArchivosDirActual.AddRange(CrearCheckSum(dirActual.GetFiles("*.exe", SearchOption.TopDirectoryOnly)));
            ArchivosDirActual.AddRange(CrearCheckSum(dirActual.GetFiles("*.dll", SearchOption.TopDirectoryOnly)));

            this.ArchivosLocales = ArchivosDirActual.ToArray();

            //Ordenar archivos locales por nombre
            Array.Sort(this.ArchivosLocales);
        }
        private bool VerificarNuevosArchivos()
        {
            //Obtengo Todos los archivos del servidor y los comparo con los locales
            bool hallaronNuevos = false;
            ArchivoUpdate[] todosLosArchivos = null;
            try
            {
                todosLosArchivos = Servicio.GetTodosLosArchivosFrontend();
            }
            catch (System.ServiceModel.CommunicationException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }

            bool guardarArchivo = false;
            int indiceLocales = 0;
            int indiceServer = 0;

            while (indiceServer < todosLosArchivos.Length)
            {
                guardarArchivo = false;

                //Obtengo el archivo del servidor y el archivo local para compararlos
                ArchivoUpdate aPedir = todosLosArchivos[indiceServer];
                ChecksumArchivo aCompararLocal = indiceLocales < ArchivosLocales.Length ? ArchivosLocales[indiceLocales] : null;

                //Si la cantidad de Archivos locales es menor, no pido por archivos locales
                if (indiceLocales == ArchivosLocales.Length)
                {
                    guardarArchivo = true;
                    indiceServer++;
                }
                else if (aPedir.Archivo.Name == aCompararLocal.Archivo.Name)
                {
                    //Reviso si es el mismo Checksum, sino lo pido
                    if (aPedir.Checksum != aCompararLocal.Checksum )
                        guardarArchivo = true;

                    //Siguiente archivo del servidor y archivo local
                    indiceLocales++;
                    indiceServer++;
                }
                else if (aPedir.Archivo.Name.CompareTo(aCompararLocal.Archivo.Name) < 0)
                {
                    //Si el nombre del archivo al pedir, es menor que el local
                    //Significa que es nuevo y debe guardarlo manualmente
                    //ya que no encontro su nombre
                    guardarArchivo = true;
                    //Y solo me muevo en la lista del servidor, en vez de comparar en la lista local
                    //porke no encontro nada
                    indiceServer++;
                }
                else if (aPedir.Archivo.Name.CompareTo(aCompararLocal.Archivo.Name) > 0)
                {
                    //Si el archivo local es mayor, entonces me ubico en la lista de los local
                    //sin embargo no avanzo, porke voy en orden alfabetico
                    //e igual no lo tiene, si llegase a encontrarlo mas adelante pregutno si son distintos
                    indiceLocales++;
                }

                if (guardarArchivo)
                {
                    ArchivoUpdate archivo = Servicio.GetArchivoFrontEnd(aPedir);
                    string rutaArchivoModificar = Path.GetFullPath(Path.Combine(DirUpdate.FullName, archivo.Archivo.Name));
                    string rutaBaseUpdate = DirUpdate.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

                    //Solo se escriben archivos dentro de la carpeta Update
                    if (!rutaArchivoModificar.StartsWith(rutaBaseUpdate, StringComparison.OrdinalIgnoreCase))
                        continue;

                    using (FileStream fileX = File.Create(rutaArchivoModificar))
                    {
                        fileX.Write(archivo.ContenidoArchivo, 0, archivo.ContenidoArchivo.Length);
                    }
                    //Asigno el update que envia el servidor
                    File.SetLastWriteTime(rutaArchivoModificar, archivo.Archivo.LastWriteTime);

                    if (!hallaronNuevos)
                        hallaronNuevos = true;
                }
            }

            return hallaronNuevos;
        }

        private static ChecksumArchivo[] CrearCheckSum(FileInfo[] Archivos)
        {
            ChecksumArchivo[] listaCheckSum = new ChecksumArchivo[Archivos.Length];
            for (int i = 0; i < Archivos.Length; i++)
                listaCheckSum[i] = new ChecksumArchivo(Archivos[i]);

            return listaCheckSum;
        }
    }
}
