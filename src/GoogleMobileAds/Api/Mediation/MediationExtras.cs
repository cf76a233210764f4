namespace GoogleMobileAds.Api.Mediation
{
    using System.Collections.Generic;

    /// <summary>
    /// Use this class as the extras object to be passed to a given mediation network's adapter. To
    /// learn more about SDK network mediation,
    /// visit https://developers.google.com/admob/ios/mediation.
    /// </summary>
    public abstract class MediationExtras
    {
        /// <summary>
        /// Extras starts as an empty map, so keys can be added without a null check.
        /// </summary>
        public MediationExtras()
        {
            this.Extras = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets the extras, an arbitrary mapping of key-value data to be passed to an adapter at
        /// request time.
        /// </summary>
        /// <value>The extras.</value>
        public Dictionary<string, string> Extras { get; protected set; }

        /// <summary>Gets the name of the android mediation extras.</summary>
        public abstract string AndroidMediationExtraBuilderClassName
        {
            // Each subclass returns the builder class name for its platform.
            get;
        }

        /// <summary>Gets the name of the iOS mediation extras.</summary>
        public abstract string IOSMediationExtraBuilderClassName
        {
            // The base class stores only the key-value map.
            get;
        }
    }
}
