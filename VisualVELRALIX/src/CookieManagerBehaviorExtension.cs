/*
 * Lets WCF configuration attach a CookieManagerEndpointBehavior to an endpoint: BehaviorType names
 * the behavior type and CreateBehavior returns a new instance of it.
 */
using System;
using System.ServiceModel.Configuration;

namespace VisualVELRALIX
{
    public class CookieManagerBehaviorExtension : BehaviorExtensionElement
    {
        public override Type BehaviorType
        {
            get
            {
                return typeof(CookieManagerEndpointBehavior);
            }
        }
        protected override object CreateBehavior()
        {
            return new CookieManagerEndpointBehavior();
        }
    }
}
