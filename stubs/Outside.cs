// Stand-ins for the outside parts the scripts call, none of which is on this machine: the ads manager
// (an ad service: it shows no ad and records each call), the device's share sheet (SocialNetworks, which
// records what is shared), and the HOTween tween library, of which mainmenu only names the namespace.
using UnityEngine;

namespace Holoville.HOTween
{
}

public class AdsManager
{
	static AdsManager shared;
	public string admobBannerID, admobIntertitialID, ChartboostAppID, ChartboostAppSignature, LeadboltInterstitialID, HeyzapPublisherID;
	public bool showBannerAtTop;

	public static AdsManager SharedObject () { return shared ??= new AdsManager (); }
	public void Initialize () { Engine.Record ("AdsManager.Initialize"); }
	public void ShowAdmobInterstitial () { Engine.Record ("AdsManager.ShowAdmobInterstitial"); }
	public void HideAdmobInterstitial () { Engine.Record ("AdsManager.HideAdmobInterstitial"); }
	public void ShowBanner () { Engine.Record ("AdsManager.ShowBanner"); }
	public void HideBanner () { Engine.Record ("AdsManager.HideBanner"); }
}

public static class SocialNetworks
{
	public static void ShareURL (string text, string url) { Engine.Record ("SocialNetworks.ShareURL " + text + " " + url); }
}
