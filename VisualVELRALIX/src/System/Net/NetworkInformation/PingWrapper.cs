using System;
using System.Net.NetworkInformation;

namespace System.Net.NetworkInformation {
    public class PingWrapper : Ping, IPing
    {
        public PingWrapper() : base()
        {
        }
        /// <summary>
        /// Devuelve el valor del estado segun la eleccion
        /// </summary>
        /// <param name="Uri"></param>
        /// <returns></returns>
        public IPStatus Send(string Uri)
        {
            // Blocks until the reply or the Ping default timeout. Calling Send(string) through a
            // Ping-typed reference reaches the base method instead of this one.
            return base.Send(Uri).Status;
        }
    }
}
