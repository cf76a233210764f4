namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Defines a potential reward for the user.
    /// </summary>
    public class Reward : EventArgs
    {
        /// <summary>
        /// Until they are set, Type is null and Amount is 0.
        /// </summary>
        public Reward()
        {
        }

        /// <summary>
        /// Gets the kind of reward.
        /// </summary>
        /// <value>The type.</value>
        public string Type { get; set; }

        /// <summary>
        /// Gets the amount of reward.
        /// </summary>
        /// <value>The amount.</value>
        public double Amount { get; set; }
    }
}
