/*
 * Readiness of an ad adapter: NotReady is 0 and Ready is 1.
 */
namespace GoogleMobileAds.Api
{
    public enum AdapterState
    {
        NotReady,
        Ready
    };
}
