using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time over the one scene and Adunion4Unity.Instance.
public class JobTests
{
	static readonly AMenu menu = new GameObject("AMenu").AddComponent<AMenu>();
	static readonly CoinsManager coins = new GameObject("CoinsManager").AddComponent<CoinsManager>();
	static readonly Adunion4Unity api = Adunion4Unity.Instance;

	public JobTests()
	{
		menu.yes = false;
		PlayerPrefs.SetInt("NoAds", 0);
	}

	// What the scripts and stand-ins print while the action runs.
	static string Out(Action action)
	{
		var was = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try { action(); } finally { Console.SetOut(was); }
		return w.ToString();
	}

	[Fact]
	public void StartMakesBothCallbackObjects()
	{
		Assert.Same(AdVedioCallBack.Instance.gameObject, GameObject.Find("AdVedioCallBack"));
		Assert.Same(AdPayCallback.Instance.gameObject, GameObject.Find("PayCallback"));
	}
}
