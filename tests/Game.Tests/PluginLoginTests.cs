using UnityEngine;
using Xunit;

// The Facebook SDK's stand-in as LoadingUI uses it: no one is ever signed in, so a login answers cancelled.
public class PluginLoginTests
{
	[Fact]
	public void FacebookLoginIsCancelledSoTheLoadingSceneReloads()
	{
		PlayerLoopHost.Reset();
		bool reloaded = false;
		// The Loading scene is registered only so that the reload can be seen.
		PlayerLoopHost.RegisterScene("Loading", delegate { reloaded = true; });
		var go = new GameObject("LoadingUI");
		go.AddComponent<AssetBundleUpdater>();
		var loading = go.AddComponent<LoadingUI>();
		loading.m_LoadingScene = "Loading";

		loading.OnFacebookLogin();
		// One frame is enough: the cancelled answer reloads the scene on the next step.
		PlayerLoopHost.Step(1f / 30f);

		Assert.True(reloaded);
	}
}
