/*
 * Mocks the products service contract for automated view-model tests. Every member, whether
 * synchronous or a Begin/End asynchronous pair, does nothing and returns null where it returns a
 * value. Code under test therefore gets no products, no created or updated product and no
 * IAsyncResult, and must cope with those null results.
 */
using System;
using System.ServiceModel;
using VisualVELRALIX.Services;
using VisualVELRALIX.ServicioProductos;

namespace VisualVELRALIX.Services
{
    //Clase que mockea al service para pruebas automatizadas para los viewmodels
    public class ServicioProductosStub : IRESTServicioProductos
    {

        #region IRESTServicioProductos Members

        public ServicioProductosStub()
        {

        }

        public void PruebaDelServicio()
        {

        }

        /// <summary>
        /// The callback is never invoked, so code that waits for this asynchronous operation to
        /// finish is never notified.
        /// </summary>
        public IAsyncResult BeginPruebaDelServicio(AsyncCallback callback, object asyncState)
        {
            return null;
        }

        public void EndPruebaDelServicio(IAsyncResult result)
        {

        }

        public Producto CrearProducto(Producto Producto)
        {
            return null;
        }

        public IAsyncResult BeginCrearProducto(Producto Producto, AsyncCallback callback, object asyncState)
        {
            return null;
        }

        public Producto EndCrearProducto(IAsyncResult result)
        {
            return null;
        }

        /// <summary>
        /// The prefix, skip and count arguments are ignored, and the result is null rather than an
        /// empty array.
        /// </summary>
        public Producto[] GetAllProductos(string ComienzaCon, int Saltea, int CantidadProductos)
        {
            return null;
        }

        public IAsyncResult BeginGetAllProductos(string ComienzaCon, int Saltea, int CantidadProductos, AsyncCallback callback, object asyncState)
        {
            return null;
        }

        public Producto[] EndGetAllProductos(IAsyncResult result)
        {
            return null;
        }

        /// <summary>
        /// Any id, existing or not, gives null.
        /// </summary>
        public Producto GetProductoPorID(int id)
        {
            return null;
        }

        public IAsyncResult BeginGetProductoPorID(int id, AsyncCallback callback, object asyncState)
        {
            return null;
        }

        public Producto EndGetProductoPorID(IAsyncResult result)
        {
            return null;
        }

        public Producto UpdateProducto(int id, Producto Producto)
        {
            return null;
        }

        public IAsyncResult BeginUpdateProducto(int id, Producto Producto, AsyncCallback callback, object asyncState)
        {
            return null;
        }

        public Producto EndUpdateProducto(IAsyncResult result)
        {
            return null;
        }

        /// <summary>
        /// Delete has no effect and raises nothing, so a test cannot tell whether the id existed.
        /// </summary>
        public void DeleteProducto(int id)
        {

        }

        public IAsyncResult BeginDeleteProducto(int id, AsyncCallback callback, object asyncState)
        {
            return null;
        }

        public void EndDeleteProducto(IAsyncResult result)
        {

        }

        #endregion
    }
}
