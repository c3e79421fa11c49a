using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one frame loop, one object world and one PlayerPrefs file per process:
// tests that step it must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's jobs as first-commit classes rest on them: a manager's Awake, a coroutine's
// WaitForSeconds, JsonUtility on a message, a setting kept in PlayerPrefs.
public class EngineTests
{
	[Fact]
	public void ManagerAwakeSetsInstAndASecondCopyDestroysItself()
	{
		// Reset empties the object world, so no manager of an earlier test holds Inst.
		PlayerLoopHost.Reset();
		GameUploadManager.Inst = null;
		GameUploadManager first = new GameObject("GameUploadManager").AddComponent<GameUploadManager>();
		Assert.Same(first, GameUploadManager.Inst);

		GameUploadManager second = new GameObject("GameUploadManager").AddComponent<GameUploadManager>();
		Assert.True(second != null); // Destroy takes effect at the end of the frame
		PlayerLoopHost.Step(1f / 30f);

		// Unity's == reports a destroyed object as null even though the C# reference is still
		// held.
		Assert.True(second == null);
		Assert.True(second.gameObject == null);
		Assert.Same(first, GameUploadManager.Inst);
		// The surviving manager sits in the DontDestroyOnLoad scene, so scene loads keep it.
		Assert.Equal("DontDestroyOnLoad", first.gameObject.scene.name);
		// Inst is cleared so later tests start without this manager.
		GameUploadManager.Inst = null;
	}

	[Fact]
	public void IntroHidesItselfAWaitForSecondsAfterTheNextSceneLoads()
	{
		PlayerLoopHost.Reset();
		IntroUI intro = null;
		bool loaded = false;
		PlayerLoopHost.RegisterScene("Intro", delegate
		{
			intro = new GameObject("IntroUI").AddComponent<IntroUI>();
			intro.m_Steps = new IntroUI.StepParam[0];
		});
		PlayerLoopHost.RegisterScene("Loading", delegate { loaded = true; });
		PlayerLoopHost.LoadScene("Intro");

		// m_DelayTime (0.1 s) later the coroutine loads the next scene, then waits what is left of 0.8 s.
		PlayerLoopHost.Advance(0.5f, 0.05f);
		// At 0.5 s the next scene has loaded but the intro is still shown; after another 0.5 s,
		// 1.0 s is past 0.8 s and the intro hides.
		Assert.True(loaded);
		Assert.True(intro.gameObject.activeSelf);
		PlayerLoopHost.Advance(0.5f, 0.05f);
		Assert.False(intro.gameObject.activeSelf);
	}

	[Fact]
	public void JsonUtilityReadsAMessage()
	{
		// The unknown field is ignored by the parser.
		QQGameHall.LoginTicketResponse response = QQGameHall.LoginTicketResponse.Parse(
			"{\"loginType\":2,\"loginResult\":\"{}\",\"launchType\":1,\"resultCode\":0,\"resultMsg\":\"ok\",\"unknown\":5}");
		Assert.Equal(2, response.loginType);
		Assert.Equal("{}", response.loginResult);
		Assert.Equal("ok", response.resultMsg);

		QQGameHall.LoginTicketResponse back = JsonUtility.FromJson<QQGameHall.LoginTicketResponse>(JsonUtility.ToJson(response));
		Assert.Equal(1, back.launchType);
		Assert.Equal("ok", back.resultMsg);
	}

	[Fact]
	public void DontAskAgainSettingKeptInPlayerPrefsAcrossARestart()
	{
		PlayerLoopHost.Reset();
		// The key is deleted so the first confirm starts with the toggle shown.
		PlayerPrefs.DeleteKey("TurnTableAutoConfirm");
		TurnTableConfirmUI confirm = new GameObject("TurnTableConfirmUI").AddComponent<TurnTableConfirmUI>();
		confirm.SetMsg("Spin", "Spin the table?", "TurnTableAutoConfirm", null);
		Assert.True(confirm.m_Toggle.gameObject.activeSelf);
		confirm.m_Toggle.isOn = true;
		confirm.SendMessage("OnConfirmedClicked"); // as the prefab's OK button does before its callback

		// Reset acts as a restart: objects go, but the PlayerPrefs file stays, so the second
		// confirm finds the setting.
		PlayerLoopHost.Reset();
		TurnTableConfirmUI again = new GameObject("TurnTableConfirmUI").AddComponent<TurnTableConfirmUI>();
		again.SetMsg("Spin", "Spin the table?", "TurnTableAutoConfirm", null);
		Assert.True(again.IsTurnTableAutoConfirm());
		Assert.False(again.m_Toggle.gameObject.activeSelf);
	}
}
