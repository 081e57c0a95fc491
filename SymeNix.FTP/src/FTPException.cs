using System;

namespace SymeNix.FTP
{
	/// <summary>
	/// Clase de Excepciones que se Generan en SymeNixFTP
	/// </summary>
	public class FTPException : System.Exception
	{
		//"Enumerada" del Tipo de Excepcion a Ocurrido
		public enum E_TipoError {Ninguno, Subiendo, Descargando, Eliminando, LeyendoDirectorio, DescargandoArchivoInexistente}

		//El campo del Tipo de Error
		private E_TipoError _TipoError = E_TipoError.Ninguno;

		/// <summary>
		/// Constructor por Defecto
		/// </summary>
		/// <param name="Texto"></param>
		public FTPException(string Texto) : base(Texto)
		{
		}

		/// <summary>
		/// Without a TipoError argument the category stays Ninguno.
		/// </summary>
		public FTPException(string Texto, Exception InnerException) : base(Texto, InnerException)
		{
		}

		/// <summary>
		/// Constructor con Parametros
		/// </summary>
		/// <param name="TipoError"></param>
		/// <param name="Texto"></param>
		public FTPException(E_TipoError TipoError, string Texto) : base(Texto)
		{
			// The category lets callers tell apart uploads, downloads, deletes, directory reads
			// and downloads of missing files without parsing Texto.
			_TipoError = TipoError;
		}
        
		/// <summary>
		/// Keeps both the category and the underlying cause, so the original exception remains
		/// reachable through InnerException.
		/// </summary>
		public FTPException(E_TipoError TipoError, string Texto, Exception InnerException) : base(Texto, InnerException)
		{
			_TipoError = TipoError;
		}

		//-------------------- PROPIEDADES ---------------
		/// <summary>
		/// Propiedad de Solo Lectura del Tipo de Error
		/// </summary>
		public E_TipoError TipoError
		{
			get{return _TipoError;}
		}
	}
}
