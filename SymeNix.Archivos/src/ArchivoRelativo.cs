/*
 * Reads a file of fixed-size binary records by record number, skipping records made only of zero
 * bytes. After each accepted read, DeCodificar lets a subclass parse Registro, using Campo,
 * CampoBinario and getRegistroCompleto to pull out fields. The file must be opened through
 * AbrirArchivo before LeerRegistro is called.
 */
using System;
using System.Text;
using System.IO;
using Microsoft.Win32.SafeHandles;

namespace SymeNix.Archivos
{
    public class ArchivoRelativo : ArchivoBase
    {
        protected byte[] Registro = null;
        protected char[] Filtro = new char[] { '\0', ' ' };
        protected bool _TieneInfo = true;

        public ArchivoRelativo(string Ruta, string NombreArchivo, int TamanoRegistro): base(Ruta, NombreArchivo)
        {
            TipoApertura = FileAccess.Read;
            setTamanoRegistro(TamanoRegistro);
            Registro = new byte[TamanoRegistro];
        }

        protected virtual void DeCodificar() { }


        /// <summary>
        /// Lee el siguiente registro
        /// Si es un registro vacio vuelve a leer el siguiente
        /// </summary>
        public override bool LeerRegistro()
        {
            bool Salteo = false;
        LeerSiguiente:
            long Pos = (RegNum - 1) * TamanoReg;
            
            // Pos is the byte offset of record RegNum: record 3 with 100-byte records starts at
            // 200. It goes negative only when setRegistroNumero was given zero or less, which ends
            // reading.
            if (Pos < 0) return false;
            if (Archivo.Length < Pos) throw new IOException("Registro fuera del Intervalo de Lectura");
            if (Archivo.Position != Pos)  Archivo.Position = Pos;
            // A short read past the counted records is the normal end and returns false. A short
            // read within the count means the file shrank after CantReg was computed.
            if (Archivo.Read(Registro, 0, TamanoReg) != TamanoReg)
            {
              
                if (RegNum <= CantReg)  throw new IOException("Fin de Archivo Inesperado. Se leyeron " + (RegNum - 1) + " Lineas de un Total de " + CantReg); 
                return false;
            }

            // Saltear Registros vacios
            _TieneInfo = false;
            // A record counts as empty only if every byte is zero; one non-zero byte keeps it.
            for (int i = 0; i < Registro.Length; i++)
            {
                if (Registro[i] > 0)
                {
                    _TieneInfo = true;
                    break;
                }
            }
            if (!_TieneInfo) 
            {
                RegNum ++;
                // Empty records are skipped in place, without recursion, however many follow.
                // Salteo leaves _TieneInfo false, so SalteoRegistrosVacios reports that this read
                // skipped records.
                Salteo = true;
                goto LeerSiguiente;
            }

            DeCodificar();
            RegNum ++;
            _TieneInfo = !Salteo;
            return true;
        }

        /// <summary>
        /// Positions are 1-based; the next LeerRegistro reads record Posicion.
        /// </summary>
        public virtual void setRegistroNumero(int Posicion)
        {
            if (Posicion > CantReg) throw new IOException("La posición Indicada: " + Posicion + " supera a la cantidad de Registros!");
            RegNum = Posicion;
        }

        public override bool EsFinArchivo()
        {
            // True once the last record was read (the next record to read is beyond CantReg).
            return RegNum > CantReg;
        }

        public bool SalteoRegistrosVacios()
        {
            return !_TieneInfo;
        }

        /// <summary>
        /// Com is a zero-based byte offset and Len a byte count. Trailing nulls and spaces are
        /// trimmed, so a field padded with either comes back without its padding.
        /// </summary>
        protected override string Campo(int Com, int Len)
        {
            string Aux = Codificacion.GetString(Registro, Com, Len);
            return Aux.TrimEnd(Filtro);
        }

        protected string getRegistroCompleto()
        {
            string Aux = Codificacion.GetString(Registro);
            return Aux.TrimEnd(Filtro);
        }

        protected byte[] CampoBinario(int Com, int Len)
        {
            byte[] Retorno = new byte[Len];
            Array.Copy(Registro, Com, Retorno, 0, Len);
            return Retorno;
        }
        
        public override void Dispose()
        {
            CerrarArchivo();
            Registro = null;
        }
    }
}
