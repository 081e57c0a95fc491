namespace SymeNix.FTP
{
    #region DelegadosVarios
    /// <summary>
    /// Define un prototipo de funcion que sera utilizada como referencia al evento
    /// de progreso del movimiento de archivos o interfaz de respuesta de usuario..
    /// </summary>
    /// <param name="sender">Objeto de esta clase que genero el evento</param>
    /// <param name="e">Propiedades del evento de progreso del archivo</param>
    public delegate void ProgresoMovimientoFTPDelegate(ManejoFTP sender, ProgresoEventArgs e);

    /// <summary>
    /// Same signature as ProgresoMovimientoFTPDelegate, used to report the end of an upload through
    /// a ProgresoEventArgs.
    /// </summary>
    public delegate void FinalizoSubidaFTPDelegate(ManejoFTP sender, ProgresoEventArgs e);
    #endregion DelegadosVarios
    #region EnumeracionesVarias
    /// <summary>
    /// Opciones de respuesta
    /// </summary>
    public enum TipoRespuestas
    {
        /// <summary>
        /// No se contesta nada.
        /// </summary>
        No = -2,
        /// <summary>
        /// Se cancela la operacion actual.  
        /// </summary>
        Cancelar = -1,
        /// <summary>
        /// Se ignora y se continua la operacion
        /// </summary>
        Ignorar = 0,
        /// <summary>
        /// Se afirma la accion.
        /// </summary>
        SI = 1,
        /// <summary>
        /// Se vuelve a intentar la operacion.
        /// </summary>
        Reintentar = 2
    }
    #endregion EnumeracionesVarias
}  //end of namespace SymeNix.FTP
