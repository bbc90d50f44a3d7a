/*
 * Passes the request error from a failed ad load to event handlers; the constructor stores it once
 * in a private field, and RequestError only reads it back.
 */
using System;
using Com.Yandex.Mobile.Ads.Common;

namespace Com.Yandex.Mobile.Ads.Banner
{
    /// <summary>
    /// Event arguments for the failed to load event.
    /// </summary>
    public class AdFailedToLoadEventArgs: EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdFailedToLoadEventArgs"/> class.
        /// </summary>
        /// <param name="p0">Error.</param>
        public AdFailedToLoadEventArgs(AdRequestError p0)
        {
            this.p0 = p0;
        }

        AdRequestError p0;
        public AdRequestError RequestError {
            get {
                return p0;
            }
        }
    }
}
