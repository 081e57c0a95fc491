using System;

namespace SymeNix.Archivos
{
    /// <summary>
    /// Implementación de Lectura para Archivos CSV
    /// </summary>
    public class ArchivoCSV : ArchivoTexto
    {
        private String[] ArrayCampos;
        /// <summary>
        /// A new separator only applies to records read afterwards.
        /// </summary>
        private Char _Separador = ';';

        /// <summary>
        /// Constructor de la Clase Archivo CSV
        /// </summary>
        /// <param name="Ruta">Ruta del Archivo CSV</param>
        /// <param name="NombreArchivo">Nombre del Archivo CSV</param>
        public ArchivoCSV(string Ruta, string NombreArchivo) : base(Ruta, NombreArchivo){}

        /// <summary>
        /// Lee el Registro del Archivo y lo Guarda en 'Linea'; y lo separa por ';'
        /// Si no termino de Leer el Archivo devuelve True, en caso contrario False
        /// </summary>
        /// <returns>True si se leyó un Registro</returns>
        public override bool LeerRegistro()        
        {
            if (base.LeerRegistro())
            {
                // A leading separator is prepended so fields are 1-based and slot 0 is always
                // empty: "a;b" becomes ";a;b", giving ["", "a", "b"].
                this.ArrayCampos = (new String(this._Separador, 1) + Linea).Split(new Char[] { this._Separador }, StringSplitOptions.None);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Devuelve el Campo del Array determinado
        /// </summary>
        public String getCampoDelArray(int Lugar)
        {
            // Slot 0 is the artificial empty field, so positions start at 1; out-of-range
            // positions also return "".
            if (Lugar <= 0) return "";
            if(this.ArrayCampos != null && this.ArrayCampos.Length > 0 && 
                Lugar < this.ArrayCampos.Length  )
                return ArrayCampos[Lugar];
            else
                return "";
        }

        /// <summary>
        /// Separador del archivo CSV
        /// </summary>
        public Char Separador { get { return this._Separador; } set { this._Separador = value; } }
    }
}
