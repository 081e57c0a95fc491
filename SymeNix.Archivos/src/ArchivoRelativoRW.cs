/*
 * Adds writing, truncation and in-place sorting to relative files of fixed-length records. Records
 * are numbered from 1 by RegNum: setCampo fills bytes of the shared Registro buffer, and
 * GrabarRegistro calls the Codificar hook, writes Registro at byte (RegNum - 1) * TamanoReg and
 * advances RegNum. The sorts run a recursive quicksort directly on the file. They load each record
 * by setting RegNum and calling LeerRegistro, compare a column substring or delegate-supplied
 * keys, and exchange records through SwapRegistro.
 */
using System;
using System.IO;
namespace SymeNix.Archivos
{
    /// <summary>
    /// Implimentacion de Lectura y Escritura para Archivos Relativos
    /// </summary>
    public class ArchivoRelativoRW : ArchivoRelativo
    {
        #region Constructores
        /// <summary>
        /// Constructor de la Clase ArchivoRelativoRW
        /// </summary>
        /// <param name="Ruta">Ruta del Archivo</param>
        /// <param name="NombreArchivo">Nombre del Archivo</param>
        /// <param name="TamanoRegistro">Largo del Registro del Archivo</param>
        public ArchivoRelativoRW(string Ruta, string NombreArchivo, int TamanoRegistro) :
            base(Ruta, NombreArchivo, TamanoRegistro)
        {
            // Set in the constructor, so every later open uses read-write access.
            TipoApertura = FileAccess.ReadWrite;
        }
        #endregion

        #region Registros
        /// <summary>
        /// Graba el Registro de la Variable RegNum o si no en 0
        /// </summary>
        public virtual void GrabarRegistro()
        {
            Codificar();
            // RegNum 3 with TamanoReg 50 writes at byte 100. Writing past the last record raises
            // CantReg; this happens before the write, so CantReg stays raised if the write throws.
            long N = ((RegNum - 1) * TamanoReg);
            this.Archivo.Position = N;
            if (RegNum > CantReg) CantReg = RegNum;

            // After a successful write RegNum moves to the next record, so repeated calls write
            // consecutive records; a failure is rethrown with the file name and only the inner
            // message.
            try { Archivo.Write(Registro, 0, TamanoReg); DeCodificar(); RegNum++; }
            catch (Exception Ex)
            {
                throw new Exception
                    ("Error al Escribir en el Archivo: " + NombArch + "\n" + Ex.Message);
            }
        }

        /// <summary>
        /// Se setea el Nro. de Registro
        /// </summary>
        /// <param name="Posicion">Posición a Cambiar</param>
        public override void setRegistroNumero(int Posicion)
        {
            // There is no range check; the next GrabarRegistro writes at this number, and a number
            // past CantReg extends the file.
            RegNum = Posicion;
        }
        #endregion

        #region Metodos de Escritura
        /// <summary>
        /// Escribe el Campo del Registro actual
        /// </summary>
        /// <param name="Texto">Texto a Escribir</param>
        /// <param name="Com">Posición Inicial del Campo</param>
        /// <param name="Len">Largo del Campo</param>
        protected void setCampo(String Texto, int Com, int Len)
        {
            int P;
            // Bytes Com to Com + Len - 1 of Registro are overwritten. Encoded text longer than Len
            // bytes is cut and shorter text is padded with spaces: "AB" with Com 4 and Len 5 fills
            // bytes 4 to 8 with A, B and three spaces.
            P = (Com + Len);
            byte[] A = this.Codificacion.GetBytes(Texto);
            for (int I = Com; I < P; I++)
            {
                if ((I - Com) < A.Length) Registro[I] = A[I - Com];
                else Registro[I] = (byte)' ';
            }
        }

        /// <summary>
        /// Trunca el Archivo Físico a un tamaño especificado
        /// </summary>
        /// <param name="Tamano">Tamaño en Bytes</param>
        public void TruncarArchivo(long Tamano)
        {
            // The file can only be shrunk. The kept bytes are read, the stream is disposed, the
            // file is rewritten with those bytes and reopened, and CantReg is recounted: 500 bytes
            // of 50-byte records cut to 200 leave CantReg 4.
            if (Tamano >= Archivo.Length) throw new Exception
                ("El Tamano tiene que ser menor al tamano original para poder truncarlo!");
            byte[] A = new byte[Tamano];
            Archivo.Position = 0;
            Archivo.Read(A, 0, (int)Tamano);
            Archivo.Dispose();
            System.IO.File.WriteAllBytes(Archivo.Name, A);
            _ArchivoAbierto = false;
            AbrirArchivo();
            CantReg = (int)(Archivo.Length / TamanoReg);
        }
        #endregion

        #region Cerrar Archivo
        /// <summary>
        /// Cierra el archivo Flusheando antes
        /// </summary>
        public override void CerrarArchivo()
        {
            // A failed flush is raised to the caller, and the file is closed all the same.
            try
            {
                if (Archivo != null) Archivo.Flush();
            }
            finally
            {
                base.CerrarArchivo();
            }
        }
        #endregion

        #region Ordenar Archivo
        /// <summary>
        /// Intercambia los Registros 'I' y 'J'
        /// </summary>
        /// <param name="I">Primer Registro a intercambiar</param>
        /// <param name="J">Segundo Registro a intercambiar</param>
        private void SwapRegistro(int I, int J)
        {
            // Holds a copy of record I's bytes while record J is loaded and written over it.
            byte[] R = new byte[this.TamanoReg];

            this.RegNum = I;
            this.LeerRegistro();
            this.Registro.CopyTo(R, 0);

            this.RegNum = J;
            this.LeerRegistro();

            this.RegNum = I;
            this.GrabarRegistro();
            // Restoring I's bytes and calling DeCodificar before the write lets a Codificar
            // override, which GrabarRegistro runs first, write I's data at J instead of J's data
            // again.
            R.CopyTo(this.Registro, 0);
            this.DeCodificar();

            this.RegNum = J;
            this.GrabarRegistro();
        }

        /// <summary>
        /// Parte el Archivo para ordenarlo por Quicksort (Algoritmo recursivo)
        /// </summary>
        /// <param name="RegistroInicial">Reg1</param>
        /// <param name="RegistroFinal">Reg2</param>
        /// <param name="Columna">Columna a ordenar</param>
        /// <param name="TipoOrdenamiento">Ascendente/Descendente</param>
        protected void Partir(int RegistroInicial, int RegistroFinal, int Columna, E_TipoOrdenamiento TipoOrdenamiento)
        {
            int I;
            int J;
            int Pivote;
            String VPiv = null;
            String Elem;
            String Elem2;
            // The key runs from the 1-based Columna to the end of the record, so a 30-byte
            // Registro with Columna 5 compares Campo(4, 26). Signo -1 reverses every comparison
            // for descending order.
            int Largo = Registro.Length - Columna + 1;
            int Signo = (TipoOrdenamiento == E_TipoOrdenamiento.Descendente) ? -1 : 1;

            I = RegistroInicial;
            J = RegistroFinal;
            Pivote = (RegistroInicial + RegistroFinal) / 2;
            // The middle index is 0 for a range such as (1, 0), which is the call made when
            // CantReg is 0, so nothing is sorted.
            if (Pivote == 0) return;
            RegNum = Pivote;
            if (this.LeerRegistro()) VPiv = this.Campo(Columna - 1, Largo);

            while (I <= J)
            {
                this.RegNum = I;
                this.LeerRegistro();
                Elem = this.Campo(Columna - 1, Largo);

                while (Signo * Elem.CompareTo(VPiv) < 0)
                {
                    I++;
                    if (I > RegistroFinal)
                    {
                        I--;
                        break;
                    }
                    this.RegNum = I;
                    this.LeerRegistro();
                    Elem = this.Campo(Columna - 1, Largo);
                }

                this.RegNum = J;
                this.LeerRegistro();
                Elem2 = this.Campo(Columna - 1, Largo);

                while (Signo * Elem2.CompareTo(VPiv) > 0)
                {
                    J--;
                    if (J < RegistroInicial)
                    {
                        J++;
                        break;
                    }

                    this.RegNum = J;
                    this.LeerRegistro();
                    Elem2 = this.Campo(Columna - 1, Largo);
                }

                // Out-of-place records on the two sides are exchanged, and both cursors then step
                // inward, with J kept no lower than RegistroInicial.
                if (I <= J)
                {
                    if (I != J) this.SwapRegistro(I, J);
                    I++;
                    J--;
                    if (J < RegistroInicial) J++;
                }
            }
            // Only a side holding at least two records is recursed into.
            if (RegistroInicial < J) this.Partir(RegistroInicial, J, Columna, TipoOrdenamiento);
            if (I < RegistroFinal) this.Partir(I, RegistroFinal, Columna, TipoOrdenamiento);
        }

        /// <summary>
        /// Ordena el Archivo de una Manera Determinada
        /// </summary>
        /// <param name="Columna">Columna por la cual se ordenará el Archivo</param>
        /// <param name="TipoOrdenamiento">(Ascendente o Descendente)</param>
        public virtual void OrdenarArchivo(int Columna, E_TipoOrdenamiento TipoOrdenamiento)
        {
            // The file is closed and reopened before any sorting; a failure there is wrapped in an
            // IOException that names the file.
            try { CerrarArchivo(); AbrirArchivo(); }
            catch (Exception EX)
            {
                throw new IOException("Error al ordenar al archivo (cerrarlo y abrirlo): " + this.NombArch, EX);
            }
            try
            {
                // A Columna below 1 is treated as 1, so the key then starts at the first byte.
                if (Columna < 1) Columna = 1;
                // CantReg is capped at the whole records DatosArchivo reports: 520 bytes of
                // 50-byte records allow at most 10. Only IOExceptions from the sort are wrapped;
                // any other exception passes through unchanged.
                if (this.CantReg > (this.DatosArchivo.Length / this.TamanoReg))
                    this.CantReg = (int)(this.DatosArchivo.Length / this.TamanoReg);
                this.Partir(1, this.CantReg, Columna, TipoOrdenamiento);
            }
            catch (IOException Ex)
            { throw new IOException("Error al ordenar al archivo: " + this.NombArch, Ex); }
        }


        /// <summary>
        /// Determina un campo a pasar al método de Ordenamiento
        /// </summary>
        public delegate String PasajePropiedadDelegate();

        /// <summary>
        /// Tipo de Ordenamiento del Archivo
        /// </summary>
        public enum E_TipoOrdenamiento
        {
            Ascendente = 0,
            Descendente = 1
        }

        /// <summary>
        /// Uses the same partition scheme as Partir, but a record's key is the array of strings
        /// returned by the delegates. They are called right after each LeerRegistro so that they
        /// read that record, and keys compare in delegate order.
        /// </summary>
        protected void PartirConPropiedades(int RegistroInicial, int RegistroFinal,
            PasajePropiedadDelegate[] Propiedades, E_TipoOrdenamiento TipoOrdenamiento)
        {
            int I;
            int J;
            int Pivote;
            String[] PropPivote = new String[Propiedades.Length];
            String[] PropInicio = new String[Propiedades.Length];
            String[] PropFin = new String[Propiedades.Length];
            int Signo = (TipoOrdenamiento == E_TipoOrdenamiento.Descendente) ? -1 : 1;

            I = RegistroInicial;
            J = RegistroFinal;
            Pivote = (RegistroInicial + RegistroFinal) / 2;
            if (Pivote == 0) return;
            RegNum = Pivote;
            if (this.LeerRegistro())
                for (int K = 0; K < Propiedades.Length; K++)
                    PropPivote[K] = Propiedades[K]();

            while (I <= J)
            {
                this.RegNum = I;
                this.LeerRegistro();
                for (int p = 0; p < Propiedades.Length; p++) PropInicio[p] = Propiedades[p]();

                while (Signo * CompararPropiedades(PropInicio, PropPivote) < 0)
                {
                    I++;
                    if (I > RegistroFinal)
                    {
                        I--;
                        break;
                    }
                    this.RegNum = I;
                    this.LeerRegistro();
                    for (int p = 0; p < Propiedades.Length; p++) PropInicio[p] = Propiedades[p]();
                }

                this.RegNum = J;
                this.LeerRegistro();
                for (int p = 0; p < Propiedades.Length; p++) PropFin[p] = Propiedades[p]();

                while (Signo * this.CompararPropiedades(PropFin, PropPivote) > 0)
                {
                    J--;
                    if (J < RegistroInicial)
                    {
                        J++;
                        break;
                    }

                    this.RegNum = J;
                    this.LeerRegistro();
                    for (int p = 0; p < Propiedades.Length; p++) PropFin[p] = Propiedades[p]();
                }

                if (I <= J)
                {
                    if (I != J) this.SwapRegistro(I, J);
                    I++;
                    J--;
                    if (J < RegistroInicial) J++;
                }
            }
            if (RegistroInicial < J) this.PartirConPropiedades(RegistroInicial, J, Propiedades, TipoOrdenamiento);
            if (I < RegistroFinal) this.PartirConPropiedades(I, RegistroFinal, Propiedades, TipoOrdenamiento);
        }

        /// <summary>
        /// Returns the result of the first element pair that differs, or 0 when all are equal. With
        /// ("A","2") against ("A","10"), the second pair decides, and "2" sorts after "10" as text.
        /// </summary>
        private int CompararPropiedades(String[] Reg1, String[] Reg2)
        {
            int iResultado = 0;
            for (int p = 0; p < Reg1.Length; p++)
            {
                iResultado = Reg1[p].CompareTo(Reg2[p]);
                if (iResultado != 0) break;              
            }            

            return iResultado;
        }

        public void OrdenarArchivo(E_TipoOrdenamiento TipoOrdenamiento, params PasajePropiedadDelegate[] Propiedades)
        {
            // Without delegates nothing is sorted. Unlike the column overload, this one sorts
            // records 1 to CantReg without closing and reopening the file or capping CantReg.
            if (Propiedades == null || Propiedades.Length == 0) return;
            this.PartirConPropiedades(1, this.CantReg, Propiedades, TipoOrdenamiento);
        }

        #endregion
        /// <summary>
        /// Called by GrabarRegistro before every write; it does nothing here, so Registro is
        /// written exactly as setCampo left it.
        /// </summary>
        protected virtual void Codificar() { }
    }
}
