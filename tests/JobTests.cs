using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using com.off.OffPaySdk2;
using com.unity3d.player;
using Xunit;

// One class, so the tests run one at a time over the one scene and Adunion4Unity.Instance.
public class JobTests
{
	static readonly AMenu menu = new GameObject("AMenu").AddComponent<AMenu>();
	static readonly CoinsManager coins = new GameObject("CoinsManager").AddComponent<CoinsManager>();
	static readonly Adunion4Unity api = Adunion4Unity.Instance;

	/// <summary>
	/// Without these resets, a test that sets NoAds or paid would hide banners or change payment
	/// results in later tests.
	/// </summary>
	public JobTests()
	{
		menu.yes = false;
		PlayerPrefs.SetInt("NoAds", 0);
		OffPayApi.paid = false;
	}

	// What the scripts and stand-ins print while the action runs.
	static string Out(Action action)
	{
		var was = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		// The finally restores the real console even when the action throws, so later output is
		// not lost in a dead writer.
		try { action(); } finally { Console.SetOut(was); }
		return w.ToString();
	}

	[Fact]
	public void StartMakesBothCallbackObjects()
	{
		Assert.Same(AdVedioCallBack.Instance.gameObject, GameObject.Find("AdVedioCallBack"));
		Assert.Same(AdPayCallback.Instance.gameObject, GameObject.Find("PayCallback"));
	}

	[Fact]
	public void BannerShowsAndClosesButNotWithNoAds()
	{
		Assert.Contains("OffSdk banner top", Out(() => api.ShowBanner("top")));
		Assert.Contains("OffSdk banner closed", Out(api.CloseBanner));
		PlayerPrefs.SetInt("NoAds", 1);
		Assert.DoesNotContain("OffSdk banner", Out(() => api.ShowBanner("top")));
	}

	[Fact]
	public void FullScreenAdShowsButNotWhileMenuSaysYes()
	{
		Assert.Contains("OffSdk full-screen ad 10", Out(() => api.ShowFullScreenAd("10")));
		menu.yes = true;
		Assert.DoesNotContain("OffSdk full-screen", Out(() => api.ShowFullScreenAd("10")));
	}

	[Fact]
	public void DelayedFullScreenAdWaitsItsTimeAndCancels()
	{
		// Together these bound the delay for "11" to after 4.9 s and by 5.1 s, and the delay for
		// "10" to after 0.1 s and by 0.3 s.
		Assert.DoesNotContain("OffSdk full-screen", Out(() => { api.ShowDelayFullScreen("11"); Engine.Run(4.9f); }));
		Assert.Contains("OffSdk full-screen ad 11", Out(() => Engine.Run(0.2f)));
		Assert.DoesNotContain("OffSdk full-screen", Out(() => { api.ShowDelayFullScreen("10"); Engine.Run(0.1f); }));
		Assert.Contains("OffSdk full-screen ad 10", Out(() => Engine.Run(0.2f)));
		// CancelPauseAd must stop the pending delayed ad, since a full second passes with nothing
		// shown.
		Assert.DoesNotContain("OffSdk full-screen", Out(() => { api.ShowDelayFullScreen("10"); api.CancelPauseAd(); Engine.Run(1); }));
	}

	[Fact]
	public void RewardedVideoReachesTheHandler()
	{
		int got = 0;
		AdVedioCallBack.Instance.SetCallback(r => got = r);
		Assert.Contains("OffSdk video 5", Out(() => api.ShowVideoAd("5")));
		Assert.Equal(1, got);
	}

	[Fact]
	public void TouchOnVideoIconPlaysVideoAndDoublesReward()
	{
		coins.gold = 10;
		coins.coin = 3;
		// The icon appears after 0.5 s and by 0.7 s, with its corner at 100,90.
		Assert.DoesNotContain("video icon", Out(() => { api.ShowVideoIcon2(); Engine.Run(0.5f); }));
		Assert.Contains("OffSdk video icon doublereward_icon at 100,90", Out(() => Engine.Run(0.2f)));
		// Point 50,50 lies above and left of the icon's corner, so checkVideoIconClick is false
		// and no video plays.
		Assert.DoesNotContain("OffSdk video", Out(() => { Engine.BeginTouch(50, 50); Engine.Frame(); }));
		Assert.Contains("OffSdk video 14", Out(() => { Engine.BeginTouch(150, 150); Engine.Frame(); }));
		// VideoCallBack got result 1, showed the reward dialog, then doubled the rewards: gold 10
		// to 20 and coin 3 to 6.
		Assert.Equal((20, 6), (coins.gold, coins.coin));
		api.HiddenVideoIcon();
		Assert.DoesNotContain("OffSdk video", Out(() => { Engine.BeginTouch(150, 150); Engine.Frame(); }));
	}

	[Fact]
	public void MoreGamesAndExit()
	{
		Assert.Contains("OffSdk more games", Out(api.MoreGame));
		Assert.Matches("(?s)full-screen ad 13.*exit dialog: Are you sure exit game", Out(api.ExitGame));
	}

	[Fact]
	public void MaskShowsOnceAndHides()
	{
		// A second ShowMaskLogo while the mask is up prints nothing, so "mask shown" appears once.
		Assert.Single(Regex.Matches(Out(() => { api.ShowMaskLogo(); api.ShowMaskLogo(); }), "mask shown"));
		Assert.Contains("SimpleView mask hidden", Out(api.CloseMaskLogo));
		// Closing an already closed mask prints nothing at all.
		Assert.Empty(Out(api.CloseMaskLogo));
	}

	[Fact]
	public void UnpaidPaymentReachesNoHandler()
	{
		int id = 0;
		string str = null;
		AdPayCallback.Instance.SetCallback((int p) => id = p);
		AdPayCallback.Instance.SetCallback((string p) => str = p);
		Assert.Contains("OffPay charge 6 unpaid", Out(() => api.Pay(6, "gems")));
		Assert.Equal((0, null), (id, str));
		Assert.Equal(0, PlayerPrefs.GetInt("NoAds", 0));
	}

	[Fact]
	public void PaidPaymentReachesBothHandlersOnceAndPayIds6And7StopAds()
	{
		OffPayApi.paid = true;
		int id = 0;
		string str = null;
		AdPayCallback.Instance.SetCallback((int p) => id = p);
		AdPayCallback.Instance.SetCallback((string p) => str = p);
		api.Pay(5, "gems");
		Assert.Equal((5, "gems"), (id, str));
		Assert.Contains("OffSdk banner", Out(() => api.ShowBanner("top")));
		// Pay(7) leaves the int handler's value at 5, yet banners stop afterwards.
		api.Pay(7);
		Assert.Equal(5, id);
		Assert.DoesNotContain("OffSdk banner", Out(() => api.ShowBanner("top")));
	}

	[Fact]
	public void PayResultWithFewerThanThreeFieldsCallsNothing()
	{
		int id = 0;
		AdPayCallback.Instance.SetCallback((int p) => id = p);
		// "1,6" has only two comma-separated fields, one fewer than a full pay result.
		UnityPlayer.UnitySendMessage("PayCallback", "handleResult", "1,6");
		Assert.Equal(0, id);
		Assert.Equal(0, PlayerPrefs.GetInt("NoAds", 0));
	}

	[Fact]
	public void RewardDialogsShowTheirText()
	{
		// The two-int dialog shows the doubled amounts: 10 and 3 appear as 20 and 6.
		Assert.Contains("alert dialog: Congratulations! Get a double rewards, Gold: 20, Cash: 6", Out(() => api.ShowVideoRewardDlg(10, 3)));
		Assert.Contains("alert dialog: Congratulations! Get rewards, Coin: 4", Out(() => api.ShowVideoRewardDlg(4, true)));
		Assert.Contains("alert dialog: Congratulations! Get rewards, Gold: 4", Out(() => api.ShowVideoRewardDlg(4, false)));
		Assert.Contains("alert dialog: Congratulations! Get rewards, Gold: 100", Out(api.ShowVideoRewardDlg));
	}
}
