namespace VisualVELRALIX.Infrastructure.Environment
{
    /// <summary>
    /// Nivel de aceleracion de hardware del equipo: el nivel de dibujo de WPF, 0, 1 o 2
    /// </summary>
    public enum TipoDeAceleracionHW
    {
        Ninguna = 0,
        Parcial = 1,
        Completa = 2
    }
}
