/*
 * Groups single-component checks: the asset bundle downloader's progress and events, the banner's
 * show and destroy log lines, and the sample scripts' logged output. Each check reads its results
 * from the captured Log, the broadcast events or component state after a few frames.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MiscTests : Scene
{
	// A local bundle file loads with progress and sends ASSET/LOADED; a remote one fails with its error.
	[Fact]
	public void AssetBundleDownload()
	{
		PlayMakerFSM.BroadcastEvents.Clear();
		AssetBundleDownloder d = Make("dl", typeof(UIProgressBar), typeof(AssetBundleDownloder)).GetComponent<AssetBundleDownloder>();
		d.m_progressBar = d.GetComponent<UIProgressBar>();
		// An empty temp file serves as the local bundle and is deleted at the end.
		string f = Path.GetTempFileName();
		d.m_localUrl = "file://" + f;
		Run(1);
		// Progress stays at 0 until RequestLoad is called.
		Assert.Equal(0f, d.m_progressBar.value);
		d.RequestLoad();
		Run(2);
		Assert.Equal(1f, d.m_progressBar.value);
		Assert.Equal(new[] { "ASSET/LOADED" }, PlayMakerFSM.BroadcastEvents);
		// With local testing off, the remote URL is used; the load fails, logs no network and adds
		// no broadcast.
		d.m_testLocal = false;
		d.m_url = "http://host/bundle.unity3d";
		d.RequestLoad();
		Run(2);
		Assert.Single(PlayMakerFSM.BroadcastEvents);
		Assert.Contains("[Log] no network", Log);
		File.Delete(f);
	}

	// A banner created and shown unless the player donated, destroyed with its object.
	[Fact]
	public void Banner()
	{
		// A donated player gets no banner, even from an object that is destroyed before its first
		// frame.
		Game.IsDonate = true;
		Object.Destroy(Make("donated", typeof(BannerUtilTest)));
		Run(2);
		Assert.DoesNotContain("Banner", Log);
		Game.IsDonate = false;
		GameObject go = Make("banner", typeof(BannerUtilTest));
		go.GetComponent<BannerUtilTest>().m_bannerID = 3;
		Run(1);
		Assert.Contains("[Log] Banner Show : 3", Log);
		Object.Destroy(go);
		Run(1);
		Assert.Contains("[Log] Banner Destroy : 3", Log);
	}

	// The samples run: delegates called, animator driven by axes, update hooks called, statics initialised once, the tween started.
	[Fact]
	public void SamplesRun()
	{
		GameObject go = Make("s", typeof(Animator), typeof(SampleCode_01), typeof(SampleCode_Override), typeof(SampleCode_Event), typeof(UIWidget), typeof(SampleCode_NGUI));
		SampleCode_01 s = go.GetComponent<SampleCode_01>();
		s.m_callMethod.Add(new EventDelegate(s, "PrintMemberValue"));
		// The axes feed the animator's Speed and Direction parameters, which are checked below.
		Input.SetAxis("Vertical", 0.5f);
		Input.SetAxis("Horizontal", -1f);
		Run(5);
		Assert.Contains("[Log] 20\n", Log);
		Assert.DoesNotContain("[Error]", Log);
		Animator a = go.GetComponent<Animator>();
		Assert.Equal(0.5f, a.GetFloat("Speed"));
		Assert.Equal(-1f, a.GetFloat("Direction"));
		TweenColor tw = go.GetComponent<TweenColor>();
		Assert.True(tw.enabled);
		Assert.Equal(Color.red, tw.from);
		Assert.Equal(0.08f / 0.15f, go.GetComponent<UIWidget>().color.g, 3);
		go.SendMessage("OnBecameInvisible");
		Assert.False(go.GetComponent<SampleCode_Event>().enabled);
		// The log is cleared so the exact sequence from the static calls can be compared.
		m_log.GetStringBuilder().Clear();
		SampleCode_01.PrintStaticValue();
		new SampleCode_Static().Print();
		// The second construction logs nothing, so the class-name line comes from one-time static
		// initialisation.
		new SampleCode_Static();
		SampleCode_Static.PrintValue();
		Assert.Equal("[Log] 10\n[Log] SampleCode_Static\n[Log] 222\n[Log] 10\n", Log);
	}
}
