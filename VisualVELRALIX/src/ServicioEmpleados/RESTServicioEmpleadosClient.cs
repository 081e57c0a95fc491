/*
 * A disposable client type with no state and a Dispose that does nothing.
 */
namespace VisualVELRALIX.ServicioEmpleados
{
    
    public class RESTServicioEmpleadosClient
        : System.IDisposable
    {
      
        public void Dispose()
        {
        }
    }
}
