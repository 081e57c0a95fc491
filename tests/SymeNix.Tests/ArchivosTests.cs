/*
 * xUnit tests for the file-handling library. Small subclasses declare fields by offset and length
 * over text lines or fixed-size records. Each test writes fixtures into the folder from
 * CarpetaTemporal, drives open, read, write, sort and close through the library, and checks
 * records or file bytes. Helper types simulate a stream whose flush always fails and a subclass
 * that encodes records into properties. Plug-in classes, one of which throws while being built,
 * exercise reflection loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using SymeNix.Archivos;
using Xunit;

namespace SymeNix.Tests
{
    // Subclases como las que escribe quien usa la libreria
    class ArchivoPersonas : ArchivoTexto
    {
        /// <summary>
        /// Codigo takes the first 3 characters of the line and Nombre up to 10 more. A line "002Bo"
        /// gives "002" and "Bo", so a short last field comes back without padding.
        /// </summary>
        public ArchivoPersonas(string Ruta, string Nombre) : base(Ruta, Nombre) { }
        public string Codigo { get { return Campo(0, 3); } }
        public string Nombre { get { return Campo(3, 10); } }
    }

    class ArchivoBinarioPrueba : ArchivoBinario
    {
        /// <summary>
        /// TipoApertura is set after the base constructor so the same class can open read-only or
        /// read-write; the emptying case needs write access.
        /// </summary>
        public ArchivoBinarioPrueba(string Ruta, string Nombre, int Tamano, FileAccess Apertura = FileAccess.Read) : base(Ruta, Nombre, Tamano) { TipoApertura = Apertura; }
        public string Texto { get { return Campo(0, 4); } }
        public byte[] Bytes { get { return CampoBinario(0, 4); } }
        /// <summary>
        /// RegCeroBinario is true for a record made only of zero bytes; such a record reads as ""
        /// through Campo.
        /// </summary>
        public bool Cero { get { return RegCeroBinario; } }
    }

    class ArchivoRegistros : ArchivoRelativoRW
    {
        /// <summary>
        /// Records are 8 bytes. Texto spans the whole record, and Clave reads 7 characters from
        /// offset 1.
        /// </summary>
        public ArchivoRegistros(string Ruta, string Nombre) : base(Ruta, Nombre, 8) { }
        /// <summary>
        /// The setter only fills the current record buffer; GrabarRegistro is what writes it to the
        /// file.
        /// </summary>
        public string Texto { get { return Campo(0, 8); } set { setCampo(value, 0, 8); } }
        public string Clave { get { return Campo(1, 7); } }
    }

    // Simula un disco lleno: el stream no puede bajar a disco lo grabado
    class FlujoDiscoLleno : FileStream
    {
        public FlujoDiscoLleno(string Ruta) : base(Ruta, FileMode.Open, FileAccess.ReadWrite) { }
        /// <summary>
        /// Every flush fails, so any step that pushes buffered writes to disk raises IOException.
        /// </summary>
        public override void Flush() { throw new IOException("No queda espacio en el disco"); }
    }

    class ArchivoDiscoLleno : ArchivoRegistros
    {
        public ArchivoDiscoLleno(string Ruta, string Nombre) : base(Ruta, Nombre) { }
        /// <summary>
        /// The stream from the base open is disposed before the replacement is opened on the same
        /// path, so the two never hold the file at once.
        /// </summary>
        public override void AbrirArchivo() { base.AbrirArchivo(); Archivo.Dispose(); Archivo = new FlujoDiscoLleno(getRutaArchivo()); }
    }

    // Subclase que pasa el registro a propiedades y las vuelve a grabar (Codificar/DeCodificar)
    class ArchivoCodificado : ArchivoRelativoRW
    {
        public string Clave, Resto;
        public ArchivoCodificado(string Ruta, string Nombre) : base(Ruta, Nombre, 8) { }
        /// <summary>
        /// Splits the 8-byte record into two 4-character properties. The sort test checks the
        /// library calls this and Codificar around reads and writes.
        /// </summary>
        protected override void DeCodificar() { Clave = Campo(0, 4); Resto = Campo(4, 4); }
        protected override void Codificar() { setCampo(Clave, 0, 4); setCampo(Resto, 4, 4); }
    }

    class LectorRegistros : ArchivoRelativo
    {
        /// <summary>
        /// Read-only view of the same 8-byte layout, used to read back files written with
        /// ArchivoRegistros.
        /// </summary>
        public LectorRegistros(string Ruta, string Nombre) : base(Ruta, Nombre, 8) { }
        public string Texto { get { return Campo(0, 8); } }
    }

    public interface IPlugInPrueba { string Nombre { get; } }
    public class PlugInUno : IPlugInPrueba { public PlugInUno(string N) { Nombre = N + "-uno"; } public string Nombre { get; private set; } }
    public class PlugInDos : IPlugInPrueba { public PlugInDos(string N) { Nombre = N + "-dos"; } public string Nombre { get; private set; } }
    public class PlugInRoto : IPlugInPrueba
    {
        /// <summary>
        /// Throws a nested exception so the loader's collected error text can be checked against
        /// both the outer and inner messages.
        /// </summary>
        public PlugInRoto(string N) { throw new InvalidOperationException("fallo externo", new ArgumentException("fallo interno")); }
        public string Nombre { get { return ""; } }
    }
    public interface IPlugInSimple { }
    /// <summary>
    /// Has only a parameterless constructor, for loading a single file without arguments.
    /// </summary>
    public class PlugInSimple : IPlugInSimple { }

    /// <summary>
    /// Marked Serializable so binary serialization round-trips. ArchivosTests is not marked, and
    /// A10 uses it for the failure path.
    /// </summary>
    [Serializable]
    public class Cliente { public string Nombre; public int Edad; }

    public class ArchivosTests : CarpetaTemporal
    {
        /// <summary>
        /// Code page 437 maps each character to one byte, so text offsets equal byte offsets and ñ
        /// and Ñ keep a single-byte form.
        /// </summary>
        static readonly Encoding CP437 = Encoding.GetEncoding(437);

        /// <summary>
        /// Fixtures are written with the same encoding the assertions use to read them back.
        /// </summary>
        void Escribir(string Nombre, string Texto) { File.WriteAllText(Ruta(Nombre), Texto, CP437); }

        ArchivoRegistros CrearRegistros(string Nombre, params string[] Textos)
        {
            // The file is returned still open, so callers can position, write, sort or close it.
            ArchivoRegistros A = new ArchivoRegistros(Carpeta, Nombre);
            A.AbrirArchivo();
            foreach (string T in Textos)
            {
                A.Texto = T;
                // Each GrabarRegistro writes at the current record and advances, so the texts land
                // as records 1, 2, 3 and so on.
                A.GrabarRegistro();
            }
            return A;
        }

        // A1
        [Theory]
        [InlineData(0)]   // cargado entero
        [InlineData(1)]   // mas de 1024 bytes: leido del stream
        public void ArchivoTexto_LeeRegistrosYCortaCampos(int Buffer)
        {
            StringBuilder SB = new StringBuilder();
            for (int I = 1; I <= 100; I++) SB.Append(I.ToString("000") + "Persona" + I + "\n");
            Escribir("personas.txt", SB.ToString());

            ArchivoPersonas A = new ArchivoPersonas(Carpeta, "personas.txt");
            // The buffer mode is set before opening, because it decides how the file is loaded.
            A.setBuffer(Buffer);
            A.AbrirArchivo();
            List<string> Leidos = new List<string>();
            while (A.LeerRegistro()) Leidos.Add(A.Codigo + "|" + A.Nombre);
            // End of file is reported only after LeerRegistro has returned false.
            Assert.True(A.EsFinArchivo());
            A.CerrarArchivo();

            Assert.Equal(100, Leidos.Count);
            Assert.Equal("001|Persona1", Leidos[0]);
            Assert.Equal("100|Persona100", Leidos[99]);
        }

        [Fact]
        public void ArchivoTexto_ErroresDeLectura()
        {
            // archivo inexistente
            Assert.Throws<IOException>(() => new ArchivoPersonas(Carpeta, "noexiste.txt").AbrirArchivo());

            // menos lineas que registros esperados
            Escribir("corto.txt", "001Ana\n");
            ArchivoPersonas A = new ArchivoPersonas(Carpeta, "corto.txt");
            // Two records are expected but the file has one line. The first read succeeds, and the
            // second throws instead of returning false.
            A.setTamanoRegistro(2);
            A.AbrirArchivo();
            Assert.True(A.LeerRegistro());
            IOException Ex = Assert.Throws<IOException>(() => A.LeerRegistro());
            Assert.Contains("Fin de Archivo Inesperado", Ex.Message);
            A.CerrarArchivo();

            // campo variable al final de la linea y campo pedido despues del fin
            Escribir("var.txt", "002Bo\n");
            A = new ArchivoPersonas(Carpeta, "var.txt");
            A.AbrirArchivo();
            A.LeerRegistro();
            Assert.Equal("Bo", A.Nombre);
            Assert.False(A.LeerRegistro());
            // Once reading has returned false, asking for a field throws rather than returning the
            // last record's data.
            Assert.Throws<IOException>(() => A.Codigo);
            A.CerrarArchivo();
        }

        // A2
        [Fact]
        public void ArchivoCSV_TomaCamposPorPosicion()
        {
            Escribir("datos.csv", "uno;dos;tres\n");
            Escribir("datos2.csv", "a,b\n");

            ArchivoCSV C = new ArchivoCSV(Carpeta, "datos.csv");
            C.AbrirArchivo();
            Assert.True(C.LeerRegistro());
            // getCampoDelArray is 1-based. Index 1 is the first field, and 0 or an index past the
            // last field give "" rather than throwing.
            Assert.Equal("uno", C.getCampoDelArray(1));
            Assert.Equal("tres", C.getCampoDelArray(3));
            Assert.Equal("", C.getCampoDelArray(4));
            Assert.Equal("", C.getCampoDelArray(0));
            C.CerrarArchivo();

            C = new ArchivoCSV(Carpeta, "datos2.csv");
            // The default separator is ';', as datos.csv reads without setting it. The separator
            // is changed here before opening.
            C.Separador = ',';
            C.AbrirArchivo();
            C.LeerRegistro();
            Assert.Equal("b", C.getCampoDelArray(2));
            C.CerrarArchivo();
        }

        // A3
        [Fact]
        public void ArchivoTextoWrite_SobrescribeAgregaVaciaYElimina()
        {
            ArchivoTextoWrite W = new ArchivoTextoWrite(Carpeta, "salida.txt");
            W.AbrirArchivo();
            W.GrabarRegistroConFinDeLinea("uno");
            // GrabarRegistroConFinDeLinea appends a newline and GrabarRegistro does not, giving
            // "uno", a newline and "dos", counted as 2 records.
            W.GrabarRegistro("dos");
            Assert.Equal(2, W.getRegistroNumero());
            W.CerrarArchivo();
            Assert.Equal("uno" + Environment.NewLine + "dos", File.ReadAllText(Ruta("salida.txt")));

            // Append mode writes after the existing content, so "tres" follows "dos" directly.
            W.AbrirArchivoAppend();
            W.GrabarRegistro("tres");
            W.CerrarArchivo();
            Assert.EndsWith("dostres", File.ReadAllText(Ruta("salida.txt")));

            W.AbrirArchivo();   // sobrescribe desde el comienzo, sin truncar
            W.GrabarRegistro("UN");
            W.CerrarArchivo();
            // "UN" replaces the first two characters of "uno", and everything after them stays, so
            // the file starts with "UNo".
            Assert.StartsWith("UNo", File.ReadAllText(Ruta("salida.txt")));

            // BorrarContenido reports true and leaves the file at zero bytes.
            Assert.True(W.BorrarContenido());
            Assert.Equal(0, new FileInfo(Ruta("salida.txt")).Length);

            Assert.True(W.EliminarArchivo());
            Assert.False(W.ExisteArchivo());
            // Reading a deleted file throws a plain Exception; Assert.Throws only accepts that
            // exact type, not a subclass.
            Assert.Throws<Exception>(() => W.LeerRegistro());
        }

        // A4
        [Fact]
        public void ArchivoBinario_LeeRegistrosYLosCeroSonVacios()
        {
            // Three 4-byte records: four letters, four zero bytes, and binary values with zeros
            // inside.
            File.WriteAllBytes(Ruta("bin.dat"), new byte[] { 65, 66, 67, 68, 0, 0, 0, 0, 1, 0, 2, 0 });
            ArchivoBinarioPrueba B = new ArchivoBinarioPrueba(Carpeta, "bin.dat", 4);
            B.AbrirArchivo();

            Assert.True(B.LeerRegistro());
            Assert.Equal("ABCD", B.Texto);
            Assert.True(B.LeerRegistro());
            Assert.True(B.Cero);
            Assert.Equal("", B.Texto);
            // The all-zero record is flagged and reads as empty text, while its raw bytes still
            // come back as four zeros.
            Assert.Equal(new byte[4], B.Bytes);
            Assert.True(B.LeerRegistro());
            // Zero bytes inside a record that is not all zeros are kept as they are.
            Assert.Equal(new byte[] { 1, 0, 2, 0 }, B.Bytes);
            Assert.False(B.LeerRegistro());
            // Fields cannot be read once reading has passed the end.
            Assert.Throws<IOException>(() => B.Texto);
            B.Dispose();

            // vaciado estando abierto no quedan registros por leer
            File.WriteAllBytes(Ruta("vaciar.dat"), new byte[] { 65, 66, 67, 68, 69, 70, 71, 72 });
            B = new ArchivoBinarioPrueba(Carpeta, "vaciar.dat", 4, FileAccess.ReadWrite);
            B.AbrirArchivo();
            Assert.True(B.BorrarContenido());
            Assert.False(B.LeerRegistro());
            B.Dispose();

            // sin tamano de registro no se puede abrir
            Assert.Throws<Exception>(() => new ArchivoBinarioPrueba(Carpeta, "bin.dat", 0).AbrirArchivo());
        }

        // A5
        [Fact]
        public void ArchivoRelativo_LeeSalteandoVaciosPosicionaGrabaYTrunca()
        {
            ArchivoRegistros W = CrearRegistros("rel.dat", "uno", "dos");
            W.setRegistroNumero(4);   // el registro 3 queda en ceros
            W.Texto = "cuatro";
            W.GrabarRegistro();
            W.CerrarArchivo();
            // Jumping to record 4 after writing two records leaves record 3 as zeros, so the file
            // is 4 × 8 = 32 bytes.
            Assert.Equal(32, new FileInfo(Ruta("rel.dat")).Length);

            LectorRegistros L = new LectorRegistros(Carpeta, "rel.dat");
            L.AbrirArchivo();
            List<string> Leidos = new List<string>();
            List<bool> Salteos = new List<bool>();
            while (L.LeerRegistro())
            {
                Leidos.Add(L.Texto);
                // SalteoRegistrosVacios tells whether the last read skipped empty records. It is
                // false for records 1 and 2, and true for record 4, which came after zero-filled
                // record 3.
                Salteos.Add(L.SalteoRegistrosVacios());
            }
            Assert.Equal(new[] { "uno", "dos", "cuatro" }, Leidos);
            Assert.Equal(new[] { false, false, true }, Salteos);

            L.setRegistroNumero(2);
            Assert.True(L.LeerRegistro());
            Assert.Equal("dos", L.Texto);
            // Record numbers are 1-based. Record 5 lies past the 4 stored, so positioning there
            // throws IOException.
            Assert.Throws<IOException>(() => L.setRegistroNumero(5));
            L.CerrarArchivo();

            W.AbrirArchivo();
            // Truncating to 16 bytes keeps 16 / 8 = 2 records. Asking for the same size again
            // throws a plain Exception.
            W.TruncarArchivo(16);
            Assert.Equal(2, W.getCantidadRegistros());
            Assert.Throws<Exception>(() => W.TruncarArchivo(16));
            List<string> HastaElFin = new List<string>();
            W.setRegistroNumero(1);
            // EsFinArchivo is checked before each read here, so it must turn true exactly after
            // record 2 to avoid a read past the end.
            while (!W.EsFinArchivo()) { W.LeerRegistro(); HastaElFin.Add(W.Texto); }
            Assert.Equal(new[] { "uno", "dos" }, HastaElFin);
            W.CerrarArchivo();
            Assert.Equal(16, new FileInfo(Ruta("rel.dat")).Length);

            // una serie larga de registros vacios se saltea sin agotar la pila
            File.WriteAllBytes(Ruta("vacios.dat"), new byte[8 * 100000].Concat(Encoding.ASCII.GetBytes("ultimo  ")).ToArray());
            string Ultimo = null;
            bool Salteo = false;
            // 100,000 zero records (800,000 bytes) come before the one real record. The reader
            // runs on a thread with a 256 KB stack, so the test fails if skipping uses stack for
            // each empty record.
            Thread Hilo = new Thread(() =>
            {
                LectorRegistros V = new LectorRegistros(Carpeta, "vacios.dat");
                V.AbrirArchivo();
                if (V.LeerRegistro()) Ultimo = V.Texto;
                Salteo = V.SalteoRegistrosVacios();
                V.CerrarArchivo();
            }, 256 * 1024);
            Hilo.Start();
            Hilo.Join();
            // Trailing padding is dropped: "ultimo  " reads as "ultimo".
            Assert.Equal("ultimo", Ultimo);
            Assert.True(Salteo);
        }

        [Fact]
        public void ArchivoRelativoRW_CerrarInformaElErrorAlBajarADiscoYCierra()
        {
            ArchivoDiscoLleno L = new ArchivoDiscoLleno(Carpeta, "lleno.dat");
            L.AbrirArchivo();
            L.Texto = "uno";
            L.GrabarRegistro();
            // Closing flushes the pending write, which this stream rejects, and the IOException
            // must reach the caller.
            Assert.Throws<IOException>(() => L.CerrarArchivo());
            // Opening with FileShare.None succeeds only if CerrarArchivo released the file despite
            // the failed flush.
            using (new FileStream(Ruta("lleno.dat"), FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }

        // A6
        [Fact]
        public void OrdenarArchivo_PorColumnaYPorPropiedades()
        {
            ArchivoRegistros A = CrearRegistros("orden.dat", "1Zeta", "2Alfa", "3Mu", "4Beta");
            // Column numbers are 1-based. Column 2 sorts on the text after the digit: Alfa, Beta,
            // Mu, Zeta.
            A.OrdenarArchivo(2, ArchivoRelativoRW.E_TipoOrdenamiento.Ascendente);
            Assert.Equal(new[] { "2Alfa", "4Beta", "3Mu", "1Zeta" }, Leer(A));

            // The key lambda reads the record currently loaded in A, so the sort relies on the
            // library loading each record before calling it.
            A.OrdenarArchivo(ArchivoRelativoRW.E_TipoOrdenamiento.Ascendente, () => A.Texto.Substring(0, 1));
            Assert.Equal(new[] { "1Zeta", "2Alfa", "3Mu", "4Beta" }, Leer(A));
            A.OrdenarArchivo(ArchivoRelativoRW.E_TipoOrdenamiento.Descendente, () => A.Texto.Substring(0, 1));
            Assert.Equal(new[] { "4Beta", "3Mu", "2Alfa", "1Zeta" }, Leer(A));
            A.CerrarArchivo();

            // la clave de la ultima columna llega hasta el ultimo byte del registro
            A = CrearRegistros("numeros.dat", "a0000007", "b0000005", "c0000011", "d0000010");
            // The key from column 5 is the last four characters, compared as text. Zero padding
            // makes 0005 < 0007 < 0010 < 0011 match numeric order.
            A.OrdenarArchivo(5, ArchivoRelativoRW.E_TipoOrdenamiento.Ascendente);
            Assert.Equal(new[] { "b0000005", "a0000007", "d0000010", "c0000011" }, Leer(A));
            A.OrdenarArchivo(5, ArchivoRelativoRW.E_TipoOrdenamiento.Descendente);
            Assert.Equal(new[] { "c0000011", "d0000010", "a0000007", "b0000005" }, Leer(A));
            A.CerrarArchivo();
        }

        [Fact]
        public void OrdenarArchivo_PorPropiedadesDeUnaSubclaseConservaCadaRegistro()
        {
            string[] Claves = { "0040", "0070", "0010", "0060", "0020", "0050", "0030" };
            ArchivoCodificado A = new ArchivoCodificado(Carpeta, "codificado.dat");
            A.AbrirArchivo();
            // Each Resto repeats its key's last two digits, for example "0040" with "r40", so a
            // record split from its key would show up as a mismatch.
            foreach (string C in Claves) { A.Clave = C; A.Resto = "r" + C.Substring(2); A.GrabarRegistro(); }

            A.OrdenarArchivo(ArchivoRelativoRW.E_TipoOrdenamiento.Ascendente, () => A.Clave);
            List<string> Leidos = new List<string>();
            // Rewinds to the first record, since reading continues from wherever the sort left the
            // position.
            A.setRegistroNumero(1);
            while (A.LeerRegistro()) Leidos.Add(A.Clave + A.Resto);
            A.CerrarArchivo();
            // The expected order is the keys sorted with their own rest attached, for example
            // "0010r10" first.
            Assert.Equal(Claves.OrderBy(C => C).Select(C => C + "r" + C.Substring(2)), Leidos);
        }

        static string[] Leer(ArchivoRegistros A)
        {
            // Reads the whole file from record 1, so every assertion sees all records regardless
            // of the current position.
            List<string> R = new List<string>();
            A.setRegistroNumero(1);
            while (A.LeerRegistro()) R.Add(A.Texto);
            return R.ToArray();
        }

        // A7
        [Fact]
        public void COBOL_ConvierteNumeros()
        {
            // Packed decimal with two digits per byte: 0x12 0x34 gives 1234, and bytes 1, 2, 3
            // give 01 02 03, which is 10203.
            Assert.Equal(1234, COBOL.COMP6aInt(new byte[] { 0x12, 0x34 }));
            Assert.Equal(10203L, COBOL.COMP6aLong(new byte[] { 1, 2, 3 }));
            // Two-byte big-endian signed integer: 1×256 + 2 = 258, FF FF is -1, 80 00 is -32768,
            // and a third byte is rejected.
            Assert.Equal(258, COBOL.COMP1aInt(new byte[] { 1, 2 }));
            Assert.Equal(-1, COBOL.COMP1aInt(new byte[] { 0xFF, 0xFF }));
            Assert.Equal(-32768, COBOL.COMP1aInt(new byte[] { 0x80, 0 }));
            Assert.Throws<Exception>(() => COBOL.COMP1aInt(new byte[] { 1, 2, 3 }));
            // The last nibble is the sign, C for positive and D for negative, so 12 3C is 123 and
            // 12 3D is -123.
            Assert.Equal(123, COBOL.COMP3aInt(new byte[] { 0x12, 0x3C }));
            Assert.Equal(-123, COBOL.COMP3aInt(new byte[] { 0x12, 0x3D }));
        }

        // A8
        [Fact]
        public void ManejoArchivos_OrdenaYConvierte()
        {
            Escribir("lista.txt", "3c\n1a\n2b\n");
            // Lines are ordered by the text from column 2 onward, so "a" < "b" < "c" regardless of
            // the leading digit.
            ManejoArchivos.OrdenarArchivoTexto(Ruta("lista.txt"), 2);
            Assert.Equal(new[] { "1a", "2b", "3c" }, File.ReadAllLines(Ruta("lista.txt"), CP437));
            // una linea vacia en el medio, claves repetidas y una linea mas corta que la columna
            Escribir("lista.txt", "3c\n1a\n\n2b\n4a\n");
            ManejoArchivos.OrdenarArchivoTexto(Ruta("lista.txt"), 2);
            // The empty line sorts first, and the two lines with key "a" come out as 1a then 4a.
            Assert.Equal(new[] { "", "1a", "4a", "2b", "3c" }, File.ReadAllLines(Ruta("lista.txt"), CP437));

            Escribir("texto.txt", "año canción");
            ManejoArchivos.ConvertirArchivo(Ruta("texto.txt"), true);
            // With true the text is upper-cased and accents are removed, so ñ becomes N and ó
            // becomes O.
            Assert.Equal("ANO CANCION", File.ReadAllText(Ruta("texto.txt"), CP437));
            Escribir("texto.txt", "año");
            ManejoArchivos.ConvertirArchivo(Ruta("texto.txt"), false);
            // With false the text is only upper-cased, and ñ becomes Ñ.
            Assert.Equal("AÑO", File.ReadAllText(Ruta("texto.txt"), CP437));

            Assert.Throws<IOException>(() => ManejoArchivos.ConvertirArchivo(Ruta("nada.txt"), true));
        }

        [Fact]
        public void ManejoArchivos_MueveCopiaRenombraYElimina()
        {
            string Destino = Ruta("destino");
            Directory.CreateDirectory(Destino);
            Escribir("a.txt", "A");

            // The returned path of the copy is used later to delete it.
            string Copia = ManejoArchivos.CopiarArchivoACarpeta(Ruta("a.txt"), Destino);
            Assert.True(ManejoArchivos.ExisteArchivo(Copia));
            ManejoArchivos.CopiarArchivo(Ruta("a.txt"), Ruta("b.txt"), false);
            Assert.Equal("A", File.ReadAllText(Ruta("b.txt")));

            string Renombrado = ManejoArchivos.RenombrarArchivo(Ruta("b.txt"), "c.txt");
            Assert.True(File.Exists(Renombrado));
            Assert.False(File.Exists(Ruta("b.txt")));
            // With the third argument true, a missing source is tolerated and its own path comes
            // back; without it a plain Exception is thrown.
            Assert.Equal(Ruta("noexiste.txt"), ManejoArchivos.RenombrarArchivo(Ruta("noexiste.txt"), "d.txt", true));
            Assert.Throws<Exception>(() => ManejoArchivos.RenombrarArchivo(Ruta("noexiste.txt"), "d.txt"));
            // renombrar al mismo nombre, dado por una ruta que no es la completa, deja el archivo
            ManejoArchivos.RenombrarArchivo(Path.Combine(Carpeta, ".", "c.txt"), "c.txt");
            Assert.True(File.Exists(Renombrado));

            File.Delete(Copia);
            string Movido = ManejoArchivos.MoverArchivoACarpeta(Ruta("a.txt"), Destino);
            Assert.True(File.Exists(Movido));
            Assert.False(File.Exists(Ruta("a.txt")));
            // Moving into a folder that does not exist throws.
            Assert.Throws<Exception>(() => ManejoArchivos.MoverArchivoACarpeta(Ruta("a.txt"), Ruta("falta")));

            ManejoArchivos.EliminarArchivo(Renombrado, false);
            Assert.False(File.Exists(Renombrado));
            ManejoArchivos.EliminarCarpeta(Destino, false);
            Assert.False(Directory.Exists(Destino));
            Directory.CreateDirectory(Ruta(".oculta"));   // una carpeta con otro atributo ademas de Directory
            ManejoArchivos.EliminarCarpeta(Ruta(".oculta"), false);
            Assert.False(Directory.Exists(Ruta(".oculta")));

            // "/" becomes "-", and ":", "?" and "*" each become a space.
            Assert.Equal("a-b c d e", ManejoArchivos.FiltrarCaracteresInvalidosEnNombreArchivo("a/b:c?d*e"));
            // sin unidades SUBST la ruta vuelve como esta
            Assert.Equal(Carpeta, ManejoArchivos.DevolverRutaReal(Carpeta));
        }

        // A9
        [Fact]
        public void ManejoPlugIn_CargaDeCarpetaYDeArchivo()
        {
            string Origen = typeof(IPlugInPrueba).Assembly.Location;
            string PlugIns = Ruta("plugins");
            Directory.CreateDirectory(PlugIns);
            // una carpeta que no es la del programa, con un nombre de archivo que tampoco esta alli
            string Copia = Path.Combine(PlugIns, "PlugInsPrueba.dll");
            File.Copy(Origen, Copia);

            // The test assembly is copied under another name into another folder. getPlugins
            // passes "x" to each implementation's constructor.
            IPlugInPrueba[] Cargados = ManejoPlugIn<IPlugInPrueba>.getPlugins(PlugIns, "x");
            Assert.Equal(new[] { "x-dos", "x-uno" }, Cargados.Select(P => P.Nombre).OrderBy(N => N));
            Assert.True(ManejoPlugIn<IPlugInPrueba>.HuboErrores);
            // PlugInRoto's failure is collected instead of thrown, with the outer and inner
            // messages joined by a newline.
            Assert.Contains("fallo externo\nfallo interno", ManejoPlugIn<IPlugInPrueba>.Errores);

            Assert.IsType<PlugInSimple>(ManejoPlugIn<IPlugInSimple>.getPlugin(Copia));
            // Static members of a generic class exist once per closed type, so errors from the
            // IPlugInPrueba load do not show here.
            Assert.False(ManejoPlugIn<IPlugInSimple>.HuboErrores);
        }

        // A10
        [Fact]
        public void Serializador_GuardaYLeeObjetos()
        {
            Cliente C = new Cliente { Nombre = "Ana", Edad = 30 };
            // GuardarObjeto takes a folder and a file name, while LeerObjeto takes the full path.
            Assert.True(Serializador.GuardarObjeto(C, Carpeta, "cliente.bin"));
            Cliente Leido = (Cliente)Serializador.LeerObjeto(Ruta("cliente.bin"));
            Assert.Equal("Ana", Leido.Nombre);

            // Round trip through SerializarObjeto and DesSerializarObjeto with no file involved.
            Cliente Texto = (Cliente)Serializador.DesSerializarObjeto(Serializador.SerializarObjeto(C));
            Assert.Equal(30, Texto.Edad);

            // A missing folder raises IOException from GuardarObjeto.
            Assert.Throws<IOException>(() => Serializador.GuardarObjeto(C, Ruta("falta"), "x.bin"));
            // A type not marked Serializable makes SerializarObjeto return null and leave a
            // message in MensajeError.
            Assert.Null(Serializador.SerializarObjeto(new ArchivosTests()));
            Assert.NotEmpty(Serializador.MensajeError);
        }

        // A11
        [Fact]
        public void EjecutablePIF_EjecutaYEsperaOAvisaAlTerminar()
        {
            // The script sleeps one second, appends its first argument to salida.txt in its
            // working directory, and exits with the second argument or 0.
            File.WriteAllText(Ruta("tarea.sh"), "#!/bin/sh\nsleep 1\necho \"$1\" >> salida.txt\nexit ${2:-0}\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Ruta("tarea.sh") + "\"").WaitForExit();
            // The working directory is saved here and restored in finally, so later tests keep
            // theirs whatever the runs change.
            string Actual = Directory.GetCurrentDirectory();
            try
            {
                new EjecutablePIF("tarea.sh", "espera", Carpeta).ComenzarYEsperar();
                Assert.Equal("espera\n", File.ReadAllText(Ruta("salida.txt")));

                EjecutablePIF P = new EjecutablePIF("tarea.sh", "avisa 3", Carpeta);
                ManualResetEvent Termino = new ManualResetEvent(false);
                int CodigoSalida = -1;
                P.ProcesoTermino += (S, Codigo) => { CodigoSalida = Codigo; Termino.Set(); };
                P.Comenzar();
                // "avisa 3" makes the script exit with 3. ProcesoTermino reports that code from
                // another thread, hence the wait of up to 10 seconds.
                Assert.True(Termino.WaitOne(10000));
                Assert.Equal(3, CodigoSalida);
                Assert.EndsWith("avisa\n", File.ReadAllText(Ruta("salida.txt")));
            }
            finally { Directory.SetCurrentDirectory(Actual); }

            // A missing executable is rejected already in the constructor.
            Assert.Throws<Exception>(() => new EjecutablePIF("falta.sh", "", Carpeta));
        }

        // A12
        [Fact]
        public void AbrirArchivoWithLock_ReintentaHastaQueSeLibera()
        {
            Escribir("bloqueado.txt", "001Ana\n");
            FileStream Bloqueo = new FileStream(Ruta("bloqueado.txt"), FileMode.Open, FileAccess.Read, FileShare.None);
            // While another stream holds the file with FileShare.None, plain AbrirArchivo fails at
            // once.
            Assert.Throws<IOException>(() => new ArchivoPersonas(Carpeta, "bloqueado.txt").AbrirArchivo());

            new Thread(() => { Thread.Sleep(700); Bloqueo.Dispose(); }).Start();
            ArchivoPersonas A = new ArchivoPersonas(Carpeta, "bloqueado.txt");
            // AbrirArchivoWithLock keeps retrying and succeeds after the helper thread releases
            // the file at about 700 ms.
            A.AbrirArchivoWithLock();
            Assert.True(A.LeerRegistro());
            Assert.Equal("Ana", A.Nombre);
            A.CerrarArchivo();
        }
    }
}
