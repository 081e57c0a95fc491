using System.IO;

namespace VisualVELRALIX.Services
{
    /// <summary>
    /// Servicio de entrada/salida por interfaz
    /// </summary>
    public interface IIOService
    {
        bool OpenFileDialog(string defaultPath, string defaultExt, out FileInfo Archivo);

        Stream OpenFile(string path);
    }
}
