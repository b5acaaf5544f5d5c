using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    #region Client interface

    /// <summary>
    /// IGoogle mobile ads banner client. This defines the native methods that can be called
    /// for banners.
    /// </summary>    
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Size and screen position are fixed at creation; LoadAd then requests content.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        /// <summary>
        /// Frees the native banner; hiding only leaves it available to show again.
        /// </summary>
        void DestroyBannerView();
    }

    #endregion
}
