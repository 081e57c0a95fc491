/*
 * Writes two semicolon-separated lines to clientes.csv in the folder given as the first argument,
 * or in the temp folder when there is none. It then reads the file back and prints the three
 * fields of each line.
 */
using System;
using System.IO;
using SymeNix.Archivos;

namespace ArchivosEjemplo
{
    /// <summary>
    /// Graba un CSV chico con ArchivoTextoWrite y lee sus campos con ArchivoCSV.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string Carpeta = args.Length > 0 ? args[0] : Path.GetTempPath();

            ArchivoTextoWrite Salida = new ArchivoTextoWrite(Carpeta, "clientes.csv");
            Salida.BorrarContenido();
            Salida.AbrirArchivo();
            Salida.GrabarRegistroConFinDeLinea("1;Ana;Bariloche");
            Salida.GrabarRegistroConFinDeLinea("2;Juan;Neuquen");
            Salida.CerrarArchivo();
            Console.WriteLine("Grabado: " + Salida.getRutaArchivo());

            ArchivoCSV Entrada = new ArchivoCSV(Carpeta, "clientes.csv");
            Entrada.AbrirArchivo();
            // The loop ends when LeerRegistro returns false; positions 1 to 3 match the three
            // values written on each line.
            while (Entrada.LeerRegistro())
                Console.WriteLine("Registro " + Entrada.getRegistroNumero() + ": codigo=" + Entrada.getCampoDelArray(1) +
                    " nombre=" + Entrada.getCampoDelArray(2) + " ciudad=" + Entrada.getCampoDelArray(3));
            Entrada.CerrarArchivo();
        }
    }
}
