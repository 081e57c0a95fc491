using System;
using System.IO;

namespace SymeNix.Tests
{
    /// <summary>
    /// Carpeta temporal propia de cada clase de pruebas, borrada al terminar.
    /// </summary>
    public abstract class CarpetaTemporal : IDisposable
    {
        protected readonly string Carpeta;

        protected CarpetaTemporal()
        {
            Carpeta = Path.Combine(Path.GetTempPath(), "symenix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Carpeta);
        }

        protected string Ruta(string Nombre) { return Path.Combine(Carpeta, Nombre); }

        public virtual void Dispose()
        {
            try { Directory.Delete(Carpeta, true); } catch (Exception) { }
        }
    }
}
