namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Defines ad failed to load events.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the load error message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }
    }
}
