// Stand-in for the AdMob Unity plugin (namespace admob): no ad network is reached from here. Each call
// prints one line naming the call and its arguments; an interstitial is ready once one has been loaded.
using System;

namespace admob
{
    public enum AdSize
    {
        SmartBanner
    }

    public enum AdPosition
    {
        BOTTOM_CENTER
    }

    public class Admob
    {
        private static Admob TheInstance = new Admob();
        private bool IsInterstitialLoaded;

        public static Admob Instance()
        {
            return TheInstance;
        }

        public void initAdmob(string bannerID, string fullID)
        {
            Console.WriteLine("admob initAdmob(" + bannerID + ", " + fullID + ")");
        }

        public void loadInterstitial()
        {
            IsInterstitialLoaded = true;
            Console.WriteLine("admob loadInterstitial()");
        }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
        {
            Console.WriteLine("admob showBannerRelative(" + size + ", " + position + ", " + marginY + ", " + instanceName + ")");
        }

        public bool isInterstitialReady()
        {
            Console.WriteLine("admob isInterstitialReady() = " + IsInterstitialLoaded);
            return IsInterstitialLoaded;
        }

        public void showInterstitial()
        {
            Console.WriteLine("admob showInterstitial()");
        }
    }
}
