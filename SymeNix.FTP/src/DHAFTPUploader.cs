using System;
using System.Net;
using System.IO;
using System.Threading;

namespace SymeNix.FTP
{
/// <summary>
/// Clase encargada de subir un archivo por FTP
/// </summary>
public class DHAFTPUploader
{
	//el delegado del evento finalizo subida
	public event FinalizoSubidaFTPDelegate FinalizoSubidaFTP;

	//el delegado del evento progreso de movimiento
	public event ProgresoMovimientoFTPDelegate ProgresoMovimientoFTP;

	//el atributo la petición de conexion
	private FtpWebRequest request;

	//el campo _URI
	private Uri _URI;

	//el campo de Archivo
	private string _Archivo;

	//el campo de Archivo FTP
	private string _ArchivoFTP;

	//excepcion de la operacion
	private Exception operationException = null;

	//estado
	private string status;

	//atributo de si subio o no
	private bool SubioOK = false;

	//Claves de acceso
	private NetworkCredential _Claves = null;

	//hilo para manejar el cierre de la conexion
	private Thread HiloClose = null;

	//variable que indica si se cancelo la subida
	private bool CanceloSubida = false;

	/// <summary>
	/// Default constructor
	/// </summary>
	public DHAFTPUploader()
	{

	}

	/// <summary>
	/// Metodo que cancela la subida del archivo
	/// </summary>
	public void CancelarAsync()
	{
		try
		{
			if (request != null)
			{
				// The flag is set before Abort, so the errors the abort causes are already seen as
				// a cancel. Only if a request exists, so cancelling before any upload has started
				// has no effect.
				CanceloSubida = true;
				request.Abort();
			}
		}
		catch (Exception err)
		{
			throw new Exception("Error al Cancelar la Subida por FTP." + "\n" + err.Message);
		}
	}

	/// <summary>
	/// Metodo que sube un archivo al server FTP
	/// </summary>
	/// <param name="Archivo">Nombre del Archivo Local a Subir</param>
	/// <param name="URI">URI del Archivo en el FTP</param>
	public void SubirArchivoAsync(string Archivo, string URI)
	{
        this.CanceloSubida = false;

		this._URI = new Uri(URI);

        this._Archivo = Archivo;
		// Keeps the text after the last '/'. If there is no '/', LastIndexOf gives -1 and the
		// whole URI string is used.
		this._ArchivoFTP = URI.Substring(URI.LastIndexOf('/') + 1);

		this.request = (FtpWebRequest)WebRequest.Create(this._URI);
        this.request.Method = WebRequestMethods.Ftp.UploadFile;
        // Claves must be set before this call. If it was never set, the request is sent with null
        // credentials.
        this.request.Credentials = this._Claves;
        this.SubioOK = false;
        // The instance is passed as state so the callback can read the cancel flag. Callbacks and
        // the events they raise run on a thread-pool thread, with a null sender.
        this.request.BeginGetRequestStream(new AsyncCallback(this.EndGetStreamCallback), this);
    }

	/// <summary>
	/// Metodo que maneja el hilo HiloClose
	/// </summary>
	private void ManejoHiloClose()
	{
		try 
		{
			//tiempo que se demora el hilo en dejar la conexión cerrada
			Thread.Sleep(5000);
		}
		catch (System.Threading.ThreadInterruptedException)
		{
			//thread has awoken
			return; 
		}
		//Cierre Forzoso de la Conexión
		try
		{
			request.Abort();
		}
		catch (Exception)
		{
		}
	}
	
	/// <summary>
	/// Process after the request Stream object is retrieved
	/// </summary>
	/// <param name="ar"> An IAsyncResult that references the asynchronous request for a stream</param>
	private void EndGetStreamCallback(IAsyncResult ar)
	{
		// If the upload was cancelled before the stream was obtained, return without raising
		// FinalizoSubidaFTP.
		bool bCanceloArchivo = ((DHAFTPUploader)ar.AsyncState).CanceloSubida;
		if (bCanceloArchivo)
			return;

		//el stream de la request
		Stream requestStream = null;
		FileStream fileStream = null;
		try
		{
			//end the asynchronous call
			requestStream = this.request.EndGetRequestStream(ar);
			//Buffer for the request stream.
			byte[] buffer = new byte[1 << 16];//65K
			int ofs = 0;
			int n = 0;

			//Open the file for reading.
			fileStream = File.OpenRead(this._Archivo);

			//Crear el evento de Progreso
			ProgresoEventArgs e = new ProgresoEventArgs(fileStream.Length, "Subiendo: ", 0);
				
			//Read from the file stream 64K at a time and write to the request stream.
			do
			{	
				if (this.CanceloSubida)
				{
					//Se salio porque se cancelo la subida
					break;
				}

				// Read returns 0 at end of file. That last pass writes nothing but still reports
				// progress, and then the loop ends.
				n = fileStream.Read(buffer, 0, buffer.Length);
				requestStream.Write(buffer, 0, n);
				ofs += n;
					
				//Call the progress delegate and pass it the current progress.
				e.setBytesMovidos(ofs);
					
				if (ProgresoMovimientoFTP != null)	//Validar si el Objeto Invoca esta en Null
					ProgresoMovimientoFTP(null, e);
				
			}while (n != 0);
				
			// Success means every byte of the file was written. Both catch blocks rely on this
			// flag to treat later abort or response errors as success.
			this.SubioOK = (ofs == fileStream.Length);

			fileStream.Close();
				
			//Definir el Tiempo Antes de Cerrar el Stream
			this.HiloClose = new Thread(new ThreadStart(this.ManejoHiloClose));
			this.HiloClose.Name = "ManejoHiloClose";
			this.HiloClose.Start();

			//Close down the request
			requestStream.Close();

			//Terminar el hilo antes de terminar la conexión normalmente
			this.HiloClose.Interrupt();

			//Se inicio la petición para obtener la respuesta
			this.request.BeginGetResponse(new AsyncCallback(this.EndGetResponseCallback), this);

		}//en caso de que se aborte el envío de la data
		catch(WebException wex)
		{
			// El archivo local se cierra tambien cuando falla la escritura, antes de avisar el fin
			if (fileStream != null) fileStream.Close();
			// A RequestCanceled caused by the watchdog after a full send still goes on to fetch
			// the server response. Any other WebException ends the upload with that error.
			if (wex.Status == WebExceptionStatus.RequestCanceled && this.SubioOK)
			{
				//se abortó el stream normalmente gracias a que la data estaba enviada
				try { this.request.BeginGetResponse(new AsyncCallback(this.EndGetResponseCallback), this); }
				catch (WebException)
				{
					// The aborted request may refuse to give a response; the whole file was sent,
					// so it ends as EndGetResponseCallback ends an aborted request.
					if (!this.CanceloSubida && FinalizoSubidaFTP != null)
						FinalizoSubidaFTP(null, new ProgresoEventArgs(0, "Termino la Subida Correctamente del Archivo: " 
							+ _ArchivoFTP, 100));
				}
			}
			else
			{
				//retornar, salvo que se haya cancelado la subida
				if (!this.CanceloSubida && FinalizoSubidaFTP != null)	//Validar si el Objeto Invoca esta en Null
					FinalizoSubidaFTP(null, new ProgresoEventArgs(0, wex));
			}
		}
		catch (Exception err)
		{
			// El archivo local se cierra tambien cuando falla la escritura, antes de avisar el fin
			if (fileStream != null) fileStream.Close();
			// Errors caused by cancelling are swallowed, so a cancelled upload never raises
			// FinalizoSubidaFTP.
			if (!this.CanceloSubida)
			{
				//Ignorar si se Cancelo la Subida
				if (FinalizoSubidaFTP != null)	//Validar si el Objeto Invoca esta en Null
					FinalizoSubidaFTP(null, new ProgresoEventArgs(0, err));
			}
		}
	}
            
	/// <summary>
	/// Process after the response object is retrieved
	/// </summary>
	/// <param name="ar">An IAsyncResult that references the asynchronous request for a response</param>
	private void EndGetResponseCallback(IAsyncResult ar)
	{
		FtpWebResponse response = null;
		try
		{
			response = (FtpWebResponse)this.request.EndGetResponse(ar);
			response.Close();
				
			// A response that arrives after cancelling is closed but not reported, and
			// StatusDescription stays unchanged.
			if (!this.CanceloSubida)
			{
				//Validar que no se haya Cancelado la Subida
				this.status = response.StatusDescription;

				//Crear los Parametros del Evento
				ProgresoEventArgs e = 
					new ProgresoEventArgs(0, "Termino la Subida Correctamente del Archivo: " 
					+ this._ArchivoFTP, 100);			
				
				//Ejecutar el Evento de Termino
				if (FinalizoSubidaFTP != null)	//Validar si el Objeto Invoca esta en Null
					FinalizoSubidaFTP(null, e);
			}
		}
		catch (Exception err)
		{
			//Mostrar la excepción salvo que se haya enviado todo el archivo y la petición se haya
			//abortado (el corte del hilo de cierre); un rechazo del servidor se muestra siempre
			if (this.SubioOK && err is WebException && ((WebException)err).Status == WebExceptionStatus.RequestCanceled)
			{
				//ejecutar el evento de termino
				if (FinalizoSubidaFTP != null)	//Validar si el Objeto Invoca esta en Null
					FinalizoSubidaFTP(null, new ProgresoEventArgs(0, "Termino la Subida Correctamente del Archivo: " 
						+ _ArchivoFTP, 100));
			}
			else if (!this.CanceloSubida)
			{  
				// OperationException is set only on this path. Errors reported from
				// EndGetStreamCallback leave it untouched. A cancelled upload is not reported.
				this.operationException = err;
				if (FinalizoSubidaFTP != null)	//Validar si el Objeto Invoca esta en Null
					FinalizoSubidaFTP(null, new ProgresoEventArgs(0, err));
			}
		}		
	}

	//------------------------------ PROPIEDADES -------------------------------------
	/// <summary>
	/// Request FTP
	/// </summary>
	public FtpWebRequest Request
	{
		get{return request;}
		set{request = value;}
	}

	/// <summary>
	/// Nombre del Archivo Local
	/// </summary>
	public string Archivo
	{
		get{return this._Archivo;}
		set{this._Archivo = value;}
	}

	/// <summary>
	/// Nombre del Archivo FTP
	/// </summary>
	public string ArchivoFTP
	{
		get{return _ArchivoFTP;}
		set{_ArchivoFTP = value;}
	}

	/// <summary>
	/// Excepcion que ocurrio dentro de la operación.
	/// </summary>
	public Exception OperationException
	{
		get{return operationException;}
		set{operationException = value;}
	}

	/// <summary>
	/// StatusDescription provieneitne del servidor FTP después de subir un archivo
	/// </summary>
	public string StatusDescription
	{
		get {return status;}
		set {status = value;}
	}

	/// <summary>
	/// Claves de Acceso Get & Set
	/// </summary>
	public NetworkCredential Claves
	{
		get{return this._Claves;}
		set{this._Claves = value;}
	}
}//Fin de la Clase DHAFTPUploader
}//Fin del Namespace SymeNix.FTP
