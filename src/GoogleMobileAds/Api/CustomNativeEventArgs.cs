namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Defines events and properties passed as args in the native ad loaded callback.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the native ad object.
        /// </summary>
        /// <value>The native ad that was loaded.</value>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
