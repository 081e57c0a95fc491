/*
 * Adds the inspector from CookieManagerMessageInspector.Instance to each client runtime built for
 * an endpoint that carries this behavior. The binding-parameter, dispatch and validation hooks are
 * empty, so only client-side calls are affected.
 */
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace VisualVELRALIX
{
    public class CookieManagerEndpointBehavior : IEndpointBehavior
    {
        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {

        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // Only the client runtime gets the inspector; the service-side dispatcher is left
            // unchanged.
            clientRuntime.MessageInspectors.Add(CookieManagerMessageInspector.Instance);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {

        }

        public void Validate(ServiceEndpoint endpoint)
        {

        }

        #endregion IEndpointBehavior Members
    }
}
