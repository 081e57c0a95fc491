using System;
using VisualVELRALIX.Services;

namespace VisualVELRALIX.ViewModels
{
    /// <summary>
    /// Panel que muestra un error de los servicios y reintenta la conexion hasta resolverlo
    /// </summary>
    public interface IHandleWCFExceptionViewModel
    {
        event ResolvioExcepcionDelegate ResolvioExcepcion;

        void RecibirError(Exception Ex);
    }
}
