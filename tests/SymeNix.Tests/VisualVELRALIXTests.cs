using System;
using System.IO;
using System.Linq;
using VisualVELRALIX.Infrastructure.Environment;
using VisualVELRALIX.Models;
using Xunit;

namespace SymeNix.Tests
{
    // La logica de VisualVELRALIX que corre sin WPF
    public class VisualVELRALIXTests : CarpetaTemporal
    {
        // V10
        [Fact]
        public void ChecksumArchivo_CalculaMD5YSHA1YOrdenaPorNombre()
        {
            File.WriteAllText(Ruta("b.dll"), "abc");
            File.WriteAllText(Ruta("a.exe"), "");

            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", new ChecksumArchivo(Ruta("b.dll")).Checksum);
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", new ChecksumArchivo(Ruta("b.dll"), ChecksumArchivo.TipoDeHash.SHA1).Checksum);

            ChecksumArchivo[] Lista = { new ChecksumArchivo(Ruta("b.dll")), new ChecksumArchivo(Ruta("a.exe")) };
            Array.Sort(Lista);
            Assert.Equal(new[] { "a.exe", "b.dll" }, Lista.Select(C => C.ToString()));

            Assert.Throws<IOException>(() => new ChecksumArchivo(Ruta("falta.dll")));
        }

        // V13
        [Fact]
        public void Ambiente_FormatosDeNumeros()
        {
            Assert.Equal("1234,50", Ambiente.DecimalToString(1234.5m));
            Assert.Equal(1234.5m, Ambiente.StringToDecimal("1.234,5"));
            Assert.Equal(0m, Ambiente.StringToDecimal("abc"));
        }
    }
}
