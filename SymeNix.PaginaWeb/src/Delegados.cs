/*
 * Declares the callback signatures for a finished page download and a new item.
 */
namespace SymeNix.PaginaWeb
{
    public delegate void FinDescargaPaginaWebDelegate(ManejoPagina sender);
    public delegate void ItemNuevoDelegate(ManejoPagina sender, ItemActualizacion Item);
}
