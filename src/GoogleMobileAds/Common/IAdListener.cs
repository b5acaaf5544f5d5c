/*
 * Callbacks an implementer uses to raise ad events: loaded, failed with a message, opened,
 * closing, closed, left application.
 */
using System;

namespace GoogleMobileAds.Common
{
    #region Interfaces

    internal interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(String message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }

    #endregion
}
