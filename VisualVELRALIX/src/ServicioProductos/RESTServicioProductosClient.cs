namespace VisualVELRALIX.ServicioProductos
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "ServicioProductos.IRESTServicioProductos")]
    public interface IRESTServicioProductos
    {
        [System.ServiceModel.OperationContractAttribute()]
        void PruebaDelServicio();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true)]
        IAsyncResult BeginPruebaDelServicio(AsyncCallback callback, object asyncState);

        void EndPruebaDelServicio(IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute()]
        Producto CrearProducto(Producto Producto);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true)]
        IAsyncResult BeginCrearProducto(Producto Producto, AsyncCallback callback, object asyncState);

        Producto EndCrearProducto(IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute()]
        Producto[] GetAllProductos(string ComienzaCon, int Saltea, int CantidadProductos);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true)]
        IAsyncResult BeginGetAllProductos(string ComienzaCon, int Saltea, int CantidadProductos, AsyncCallback callback, object asyncState);

        Producto[] EndGetAllProductos(IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute()]
        Producto GetProductoPorID(int id);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true)]
        IAsyncResult BeginGetProductoPorID(int id, AsyncCallback callback, object asyncState);

        Producto EndGetProductoPorID(IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute()]
        Producto UpdateProducto(int id, Producto Producto);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true)]
        IAsyncResult BeginUpdateProducto(int id, Producto Producto, AsyncCallback callback, object asyncState);

        Producto EndUpdateProducto(IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute()]
        void DeleteProducto(int id);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true)]
        IAsyncResult BeginDeleteProducto(int id, AsyncCallback callback, object asyncState);

        void EndDeleteProducto(IAsyncResult result);
    }

    /// <summary>
    /// Clase de cliente del servicio RESTServicioProductos.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RESTServicioProductosClient : System.ServiceModel.ClientBase<IRESTServicioProductos>, IRESTServicioProductos
    {
        public RESTServicioProductosClient()
        {
        }

        public void PruebaDelServicio()
        {
            base.Channel.PruebaDelServicio();
        }

        public IAsyncResult BeginPruebaDelServicio(AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginPruebaDelServicio(callback, asyncState);
        }

        public void EndPruebaDelServicio(IAsyncResult result)
        {
            base.Channel.EndPruebaDelServicio(result);
        }

        public Producto CrearProducto(Producto Producto)
        {
            return base.Channel.CrearProducto(Producto);
        }

        public IAsyncResult BeginCrearProducto(Producto Producto, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCrearProducto(Producto, callback, asyncState);
        }

        public Producto EndCrearProducto(IAsyncResult result)
        {
            return base.Channel.EndCrearProducto(result);
        }

        public Producto[] GetAllProductos(string ComienzaCon, int Saltea, int CantidadProductos)
        {
            return base.Channel.GetAllProductos(ComienzaCon, Saltea, CantidadProductos);
        }

        public IAsyncResult BeginGetAllProductos(string ComienzaCon, int Saltea, int CantidadProductos, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetAllProductos(ComienzaCon, Saltea, CantidadProductos, callback, asyncState);
        }

        public Producto[] EndGetAllProductos(IAsyncResult result)
        {
            return base.Channel.EndGetAllProductos(result);
        }

        public Producto GetProductoPorID(int id)
        {
            return base.Channel.GetProductoPorID(id);
        }

        public IAsyncResult BeginGetProductoPorID(int id, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetProductoPorID(id, callback, asyncState);
        }

        public Producto EndGetProductoPorID(IAsyncResult result)
        {
            return base.Channel.EndGetProductoPorID(result);
        }

        public Producto UpdateProducto(int id, Producto Producto)
        {
            return base.Channel.UpdateProducto(id, Producto);
        }

        public IAsyncResult BeginUpdateProducto(int id, Producto Producto, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUpdateProducto(id, Producto, callback, asyncState);
        }

        public Producto EndUpdateProducto(IAsyncResult result)
        {
            return base.Channel.EndUpdateProducto(result);
        }

        public void DeleteProducto(int id)
        {
            base.Channel.DeleteProducto(id);
        }

        public IAsyncResult BeginDeleteProducto(int id, AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteProducto(id, callback, asyncState);
        }

        public void EndDeleteProducto(IAsyncResult result)
        {
            base.Channel.EndDeleteProducto(result);
        }
    }
}
