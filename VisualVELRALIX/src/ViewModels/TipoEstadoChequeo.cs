namespace VisualVELRALIX.ViewModels
{
    /// <summary>
    /// Nivel del estado de la conexion que se muestra al usuario
    /// </summary>
    public enum TipoEstadoChequeo
    {
        Correcto,
        Precaucion,
        Error
    }

    /// <summary>
    /// Avisa el inicio de sesion con el usuario y su rol principal
    /// </summary>
    public delegate void InicioSesionUsuarioDelegate(string Usuario, string RolPrincipal);

    /// <summary>
    /// Avisa el cierre de sesion con el usuario que la cerro
    /// </summary>
    public delegate void CerroSesionUsuarioDelegate(string Usuario);
}
