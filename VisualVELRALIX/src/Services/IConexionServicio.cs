namespace VisualVELRALIX.Services
{
    /// <summary>
    /// Estados de la conexion: aun sin chequear, conectado al servicio, con internet pero sin el
    /// servicio, o sin internet.
    /// </summary>
    public enum EstadoConexion
    {
        SinChequear,
        Conectado,
        SinWebService,
        Desconectado
    }

    public delegate void ConexionCambioDelegate(EstadoConexion EstadoConexion);

    /// <summary>
    /// Servicio que chequea la conexion y avisa cuando cambia
    /// </summary>
    public interface IConexionServicio
    {
        event ConexionCambioDelegate ConexionCambio;

        void ComenzarChequeoDeConexion();
    }
}
