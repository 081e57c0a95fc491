namespace VisualVELRALIX.Models
{
    /// <summary>
    /// Marca a las entidades que llegan de los servicios
    /// </summary>
    public interface IEntidad
    {
    }
}
