/*
 * Warns once, shortly before the boss appears, by posting a system message and playing a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameSingleBossWarning : MonoBehaviour
{
	public int m_WordID;
	public AudioItem m_Audio;
	public int m_WarnBefore = 5;

	void Start()
	{
		if (GameRuntimeMP.SceneInitialize.timeTotal - InGameSceneMP.Inst.TimeLeft < GameRuntimeMP.SceneInitialize.bossFromStart)
		{
			// Checking starts 3 seconds in and repeats each second, and only if boss time has not
			// yet passed.
			InvokeRepeating("Check", 3.0f, 1.0f);
		}
	}

	void Check()
	{
		float secondsPassed = GameRuntimeMP.SceneInitialize.timeTotal - InGameSceneMP.Inst.TimeLeft;
		// Fires when truncated elapsed seconds reach bossFromStart minus warnBefore minus 1: with
		// the boss at 120 and warnBefore 5, that is at 114.
		if (GameRuntimeMP.SceneInitialize.bossFromStart - (int) secondsPassed == (int)m_WarnBefore + 1)
		{
			CancelInvoke("Check");
			GameMessages.RpcSysInfoWords info = new GameMessages.RpcSysInfoWords();
			info.type = (byte)0;
			info.wordID = m_WordID;
			info.paramList = new string[] { m_WarnBefore.ToString() };
			InGameSysInfo.Inst.OnRpcSysInfoWords(info);
			SoundManager.PlayOnce(m_Audio);
		}
	}
}
