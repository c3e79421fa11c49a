using UnityEngine;
using Xunit;

// The outside libraries' stand-ins as the game's own classes use them: DOTween tweens run on the frame loop,
// Mono.Xml's SecurityParser reads the route XML (the Facebook SDK: PluginLoginTests.cs).
public class PluginTests
{
	[Fact]
	public void IntroFadesItsStepsWithTweensThenLoadsTheNextScene()
	{
		PlayerLoopHost.Reset();
		CanvasGroup first = null, second = null;
		bool nextSceneBuilt = false;
		PlayerLoopHost.RegisterScene("Intro", delegate
		{
			var intro = new GameObject("IntroUI").AddComponent<IntroUI>();
			first = new GameObject("Step1").AddComponent<CanvasGroup>();
			second = new GameObject("Step2").AddComponent<CanvasGroup>();
			first.transform.SetParent(intro.transform, false);
			second.transform.SetParent(intro.transform, false);
			intro.m_Steps = new[]
			{
				new IntroUI.StepParam { canvas = first, showTime = 0.5f },
				new IntroUI.StepParam { canvas = second, showTime = 0.5f },
			};
		});
		PlayerLoopHost.RegisterScene("Loading", delegate { nextSceneBuilt = true; });
		PlayerLoopHost.LoadScene("Intro");

		// The first step fades in over m_FadeInTime (0.3 s) after m_DelayTime (0.1 s).
		PlayerLoopHost.Advance(0.25f);
		Assert.True(first.gameObject.activeSelf);
		Assert.InRange(first.alpha, 0.1f, 0.95f);

		// 2 s covers both steps: each step's delay, fade-in, show time and fade-out.
		PlayerLoopHost.Advance(2f);
		Assert.Equal(0f, first.alpha);
		Assert.False(first.gameObject.activeSelf); // the fade-out's OnComplete
		Assert.Equal(1f, second.alpha);
		Assert.True(nextSceneBuilt); // the last fade-in's OnComplete loads the next scene
	}

	[Fact]
	public void RouteXmlGivesTheDefaultUrlTheRouteAndTheCountryServers()
	{
		// The &amp; in the XML is read back as &, as the route's URL shows.
		GameMessageRoute.Initialize(
			"<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
			"<route name=\"http://127.0.0.1:8000/gate\">\n" +
			"  <server url=\"http://127.0.0.1:8001/base?zone=1&amp;v=2\" ip=\"127.0.0.1\"/>\n" +
			"  <server code=\"BR\" server=\"7\"/>\n" +
			"</route>");

		Assert.Equal("http://127.0.0.1:8000/gate", GameMessageRoute.Inst.GetURL((ushort)Protocal.PROTOCAL.HttpRequestServerPath));
		// Only the server element with a url counts as a route. The one with a code gives a
		// country's default server.
		Assert.Single(GameMessageRoute.Inst.Route);
		Assert.Equal("http://127.0.0.1:8001/base?zone=1&v=2", GameMessageRoute.Inst.Route[0].url);
		// "BR" maps to the server number 7 given in the XML.
		Assert.Equal(7, GameMessageRoute.Inst.GetDefaultServer("BR"));
	}
}
