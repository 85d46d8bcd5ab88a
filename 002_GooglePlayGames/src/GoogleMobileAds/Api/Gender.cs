/*
 * Gender values for the ads API; Unknown is 0, the default value.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    };
}
