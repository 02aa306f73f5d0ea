using System;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

namespace Renvozo.Turin.Agent.LocalhostService
{
    /// <summary>
    /// Custom Behavior that creates CorsSupportBehavior objects.
    /// </summary>
    public class CorsSupportBehaviorElement : BehaviorExtensionElement
    {
        /// <summary>
        /// Override the behavior type to return our type.
        /// </summary>
        public override Type BehaviorType
        {
            // WCF configuration reads this to know which behavior the element yields, so it has to
            // name the same type that CreateBehavior returns.
            get { return typeof(CorsSupportBehavior); }
        }

        /// <summary>
        /// Creates the behavior
        /// </summary>
        /// <returns>The instantiated CorsSupportBehavior.</returns>
        protected override object CreateBehavior()
        {
            return new CorsSupportBehavior();
        }
    }
}
