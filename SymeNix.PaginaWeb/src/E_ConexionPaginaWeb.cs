/*
 * Connection states that PaginaWebConexion assigns; only an unclassified error is negative.
 */
namespace SymeNix.PaginaWeb
{
     public enum E_ConexionPaginaWeb
    {
        Con_Error = -1,
        Sin_Control =0,
        Existosa = 1,
        Error_TimeOut =2
    }
}
