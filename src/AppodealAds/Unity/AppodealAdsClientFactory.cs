/*
 * Supplies the Appodeal ads client, always the Android implementation here.
 */
namespace AppodealAds.Unity
{
    class AppodealAdsClientFactory
    {

        internal static Common.IAppodealAdsClient GetAppodealAdsClient()
        {
            return new Android.AndroidAppodealClient();
        }

    }
}
