/*
 * Native ad formats; only CustomTemplate is defined, with value 0.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    };
}
