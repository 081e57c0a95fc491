/*
 * Captures the Set-Cookie header from HTTP replies and writes it back as the Cookie header on
 * later requests. The single Instance is shared, so every client that uses it sends the same
 * session. AfterReceiveReply only stores a cookie and BeforeSendRequest only adds one after it has
 * been stored.
 */
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace VisualVELRALIX
{
    /// <summary>
    /// Keeps the cookie the services send (the session of the logged-in user) and adds it to every
    /// later request, so all clients share the session. One instance serves every endpoint.
    /// </summary>
    public class CookieManagerMessageInspector : IClientMessageInspector
    {
        private static readonly CookieManagerMessageInspector _instance = new CookieManagerMessageInspector();
        /// <summary>
        /// Last non-empty Set-Cookie value received; null until a reply carries one, then replaced
        /// by each newer one.
        /// </summary>
        private string _cookie;

        public static CookieManagerMessageInspector Instance
        {
            get { return _instance; }
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            object Propiedad;
            if (reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out Propiedad))
            {
                string Cookie = ((HttpResponseMessageProperty)Propiedad).Headers[HttpResponseHeader.SetCookie];
                // A reply without the header keeps the previous cookie rather than clearing it.
                if (!string.IsNullOrEmpty(Cookie))
                    _cookie = Cookie;
            }
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            if (string.IsNullOrEmpty(_cookie))
                return null;

            object Propiedad;
            HttpRequestMessageProperty Http;
            // Reuses the HTTP property already on the message so its other headers survive;
            // otherwise attaches a new one.
            if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out Propiedad))
                Http = (HttpRequestMessageProperty)Propiedad;
            else
            {
                Http = new HttpRequestMessageProperty();
                request.Properties.Add(HttpRequestMessageProperty.Name, Http);
            }
            Http.Headers[HttpRequestHeader.Cookie] = _cookie;
            return null;
        }
    }
}
