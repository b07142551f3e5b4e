// Stand-ins for the plug-ins the scripts call: the ad SDKs (AdController, Chartboost, Heyzap) and
// the analytics and share plug-in on the menu camera. Not their code: each call prints one line of
// what was asked; no ad is shown, nothing is paid, sent or shared.
using UnityEngine;

namespace Boo.Lang.Runtime
{
    // Imported by the scripts and never used; no package serves Boo. A namespace needs a type to exist.
    public static class Unused { }
}

public static class AdController
{
    public const int TYPE_DISPLAY = 0;
    public static void initAdWithSectionId(string sectionId, int type) => Engine.Print("ad: banner set up for section " + sectionId);
    public static void loadAd() => Engine.Print("ad: banner load asked");
}

namespace Chartboost
{
    public static class CBBinding
    {
        public static void init(string appId, string appSignature) => Engine.Print("ad: Chartboost init " + appId);
        public static void showInterstitial(string location) => Engine.Print("ad: Chartboost interstitial asked at " + location);
    }
}

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;
    public static void start(string publisherId, int options) => Engine.Print("ad: Heyzap start " + publisherId);
}

public static class HZInterstitialAd
{
    public static void show() => Engine.Print("ad: Heyzap interstitial asked");
}

// The analytics and share plug-in that the menu camera carries; menu.cs reaches it by SendMessage.
public class Analytics : MonoBehaviour
{
    void telterel_screen() => Engine.Print("analytics: screen Welcome Menu");
    void telterel_button(string button) => Engine.Print("analytics: button " + button);
    void myshare() => Engine.Print("share: share sheet asked");
}
