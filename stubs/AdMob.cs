// Stand-in for the AdMob plug-in (an ad service). With no ad network, a load reports an ad received;
// a show of a loaded ad reports it presented and shown, then dismissed.
using System;

public class AdmobAd
{
	static AdmobAd _instance;
	bool _loaded;

	public static AdmobAd Instance() => _instance ??= new AdmobAd();

	public void LoadInterstitialAd(bool hidden)
	{
		_loaded = true;
		AdmobAdAgent.Received();
	}

	public void ShowInterstitialAd()
	{
		if (_loaded)
		{
			_loaded = false;
			AdmobAdAgent.Shown();
		}
	}
}

public class AdmobAdAgent
{
	public static event Action OnAdShown, OnPresentScreenInterstitial, OnDismissScreenInterstitial, OnReceiveAdInterstitial;
	public static event Action<string> OnFailedToReceiveAdInterstitial;

	internal static void Received() { OnReceiveAdInterstitial?.Invoke(); }

	internal static void Shown()
	{
		OnPresentScreenInterstitial?.Invoke();
		OnAdShown?.Invoke();
		OnDismissScreenInterstitial?.Invoke();
	}
}
