namespace SymeNix.FTP
{
    using System;
    using System.IO;

    public class ArchivoFTP
    {

        DateTime _Fecha;
        ManejoFTP _ManejoFTP = null;

        string _DirectorioFTP = "";
        string _Nombre = "";
        Int64 _Tamano = 0;
        bool _EsDirectorio = false;
        DirectoryInfo _DirDestino = null;

        // Este datoe es para uso del programador
        object _Extra = null;


        /// <summary>
        /// Crear y referenciar Archivo del FTP.
        /// </summary>
        /// <param name="ManejoFTP"></param>
        /// <param name="DirectorioFTP"></param>
        /// <param name="Nombre"></param>
        /// <param name="Tamano"></param>
        /// <param name="Fecha"></param>
        internal ArchivoFTP(ManejoFTP ManejoFTP, string DirectorioFTP, string Nombre, Int64 Tamano, DateTime Fecha, bool EsDirectorio)
        {
            _ManejoFTP = ManejoFTP;
            _DirectorioFTP = DirectorioFTP;
            _Nombre = Nombre;
            _Tamano = Tamano;
            _Fecha = Fecha;
            _EsDirectorio = EsDirectorio;

            // Folders always report size 0, whatever size was passed in.
            if (EsDirectorio)
                _Tamano = 0;
        }


        /// <summary>
        /// Retorna en el Directorio, la ruta completa para bajar archivo
        /// </summary>
        /// <returns></returns>
        public string getRutaCompletaDestinoArchivo()
        {

            // Existence is checked again here because the folder may be removed after it was
            // assigned.
            if (_DirDestino == null || !_DirDestino.Exists)
                throw new Exception("No esta especificado el Directorio Destino.");

            string directorioBase = _DirDestino.FullName;
            // The trailing separator keeps the prefix test below from accepting a sibling folder.
            // For example, base "C:\Bajadas" becomes "C:\Bajadas\", so "C:\BajadasOtro\a.txt"
            // fails the test.
            if (!directorioBase.EndsWith(Path.DirectorySeparatorChar.ToString()) && !directorioBase.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                directorioBase += Path.DirectorySeparatorChar;

            // GetFullPath resolves any ".." in the name. A name like "..\a.txt" then ends up
            // outside the base and is rejected below.
            string ruta = Path.GetFullPath(Path.Combine(_DirDestino.FullName, _Nombre));

            // The comparison ignores case and culture, so "c:\bajadas\" and "C:\Bajadas\" count as
            // the same folder.
            if (!ruta.StartsWith(directorioBase, StringComparison.OrdinalIgnoreCase))
                throw new Exception("Nombre de archivo no valido: " + _Nombre);

            return ruta;
        }


        /// <summary>
        /// Referencia al Manejador del FTP.
        /// </summary>
        public ManejoFTP ManejoFTP
        {
            get { return _ManejoFTP; }
        }

        /// <summary>
        /// Locacion en Directorio del Cliente hacia donde se debe bajar el archivo.
        /// </summary>
        public string DirectorioDestino
        {
            get { return _DirDestino == null ? "" : _DirDestino.FullName; }
            set {
                // The field is replaced before the existence check, so after this throws,
                // DirectorioDestino returns the rejected path.
                _DirDestino = new DirectoryInfo(value);

                if (!_DirDestino.Exists)
                    throw new Exception("Directorio no Valido: " + value);
            }
        }


        /// <summary>
        /// Retorna Verdadero o Falso si representa un Directorio o un Archivo.
        /// </summary>
        public bool EsDirectorio
        {
            get { return _EsDirectorio; }
        }

        /// <summary>
        /// Locacion en Directorio del FTP.
        /// </summary>
        public string DirectorioFTP
        {
            get { return _DirectorioFTP; }
        }

        /// <summary>
        /// Nombre del Archivo.
        /// </summary>
        public string Nombre
        {
            get { return _Nombre; }
        }

        /// <summary>
        /// Tamaño del Archivo.
        /// </summary>
        public Int64 Tamano
        {
            get { return _Tamano; }
        }

        /// <summary>
        /// Fecha del Archivo.
        /// </summary>
        public DateTime Fecha
        {
            get { return _Fecha; }
        }

        /// <summary>
        /// Para uso del Programador. Es un campo tipo object, para insertar variables necesarias.
        /// </summary>
        public Object Extra
        {
            get { return _Extra; }
            set { _Extra = value; }
        }


        public override string ToString()
        {
            // The date format follows the current culture.
            return "Nombre: " + _Nombre + ", Fecha: " + _Fecha.ToShortDateString();
        }

    }
}
