/*
 * Computes a lowercase hexadecimal MD5 or SHA-1 digest of a file's contents once, at construction,
 * and keeps it with the file and the chosen algorithm. Every constructor leads to the one taking a
 * FileInfo and an algorithm, with MD5 as the default, which stores both and then hashes; the
 * properties can't be changed from outside afterwards. Instances print and sort by file name only,
 * so a sorted array can be walked in step with another name-sorted list, as the update check does
 * when matching local files against server files.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace VisualVELRALIX.Models
{
    public class ChecksumArchivo: IComparable<ChecksumArchivo>
    {
        public enum TipoDeHash
        {
            MD5,
            SHA1
        }

        public FileInfo Archivo { get; private set; }
        public TipoDeHash TipoHash { get; private set; }
        public string Checksum { get; private set; }

        #region Constructor
        public ChecksumArchivo(string Archivo)
            :this (new FileInfo(Archivo), TipoDeHash.MD5)
        {

        }
        public ChecksumArchivo(string Archivo, TipoDeHash TipoHash)
            :this (new FileInfo(Archivo), TipoHash)
        {

        }
        public ChecksumArchivo(FileInfo Archivo)
            :this (Archivo, TipoDeHash.MD5)
        {

        }
        /// <summary>
        /// Archivo and TipoHash must be assigned before GenerarCheckSum runs, since it reads both;
        /// a missing file makes this constructor throw IOException.
        /// </summary>
        public ChecksumArchivo(FileInfo Archivo, TipoDeHash TipoHash)
        {
            this.Archivo = Archivo;
            this.TipoHash = TipoHash;

            Checksum = GenerarCheckSum();
        }
        #endregion

        private string GenerarCheckSum()
        {
            if(!Archivo.Exists)
                throw new IOException("No se puede generar el CheckSum, no existe el Archivo: " + Archivo.FullName);

            // Any value other than MD5 falls through to SHA-1.
            if (TipoHash == TipoDeHash.MD5)
                return GetMD5HashFromFile();
            else
                return GetSHA1HashFromFile();
        }
        private string GetMD5HashFromFile()
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            StringBuilder strCheckSum = new StringBuilder();
            // The file is opened read-only and shared for reading, hashed from start to end, and
            // closed by the using block.
            using (FileStream file = File.Open(Archivo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] hash = md5.ComputeHash(file);

                for (int i = 0; i < hash.Length; i++)
                {
                    // The x2 format gives exactly two hex digits per byte, keeping leading zeros
                    // (byte 10 becomes "0a"), so a 16-byte MD5 hash yields 32 characters and a
                    // 20-byte SHA-1 hash yields 40.
                    strCheckSum.Append(hash[i].ToString("x2").ToLower());
                }
            }

            return strCheckSum.ToString();
        }
        private string GetSHA1HashFromFile()
        {
            System.Security.Cryptography.SHA1 sha = System.Security.Cryptography.SHA1.Create();
            StringBuilder strCheckSum = new StringBuilder();
            using (FileStream file = File.Open(Archivo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                byte[] hash = sha.ComputeHash(file);

                for (int i = 0; i < hash.Length; i++)
                {
                    strCheckSum.Append(hash[i].ToString("x2").ToLower());
                }
            }

            return strCheckSum.ToString();
        }

        public override string ToString()
        {
            return this.Archivo.Name;
        }

        #region IComparable<ChecksumArchivo> Members

        public int CompareTo(ChecksumArchivo other)
        {
            // string.CompareTo uses culture-sensitive comparison of the bare file names; a null
            // other throws NullReferenceException.
            return this.Archivo.Name.CompareTo(other.Archivo.Name);
        }

        #endregion
    }
}
