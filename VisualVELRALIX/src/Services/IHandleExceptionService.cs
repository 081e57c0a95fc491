using System;

namespace VisualVELRALIX.Services
{
    /// <summary>
    /// Avisa si el problema con el servicio se resolvio (true) o si se cancelo (false).
    /// </summary>
    public delegate void ResolvioExcepcionDelegate(bool Resolvio);

    /// <summary>
    /// Servicio que muestra los errores de los servicios y avisa cuando se resuelven
    /// </summary>
    public interface IHandleExceptionService
    {
        event ResolvioExcepcionDelegate ResolvioExcepcion;

        void HandleWCFException(Exception Ex);

        void HandleException(Exception Ex);

        void HandlePermisionException(Exception Ex);
    }
}
