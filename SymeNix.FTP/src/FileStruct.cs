using System;

namespace SymeNix.FTP
{
    /// <summary>
    /// Estructura disponible para listar archivos dentro del FTP.
    /// </summary>
    public struct FileStruct
    {
        /// <summary>
        /// Parametros del ultimo listado.
        /// </summary>
        public string Flags;
        /// <summary>
        /// Owner del archivo.
        /// </summary>
        public string Owner;
        /// <summary>
        /// Grupo al cual pertenece el archivo.
        /// </summary>
        public string Group;
        /// <summary>
        /// Propiedad que indica que es un directorio.
        /// </summary>
        public bool IsDirectory;
        /// <summary>
        /// Fecha del archivo.
        /// </summary>
        public DateTime CreateTime;
        /// <summary>
        /// Nombre del archivo.
        /// </summary>
        public string Name;
    }   //end of structure FileStruct
}  //end of namespace SymeNix.FTP
