using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    #region Helper classes
    /// <summary>
    /// Represents the gender options for segmenting audience.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Numbered values let the gender be passed on as a plain integer.
        /// </summary>
        Unknown = 0,  /// Gender is unknown.
        Male = 1,  /// Audience is male.
        Female = 2,  /// Audience is female.
    };
    #endregion
}
