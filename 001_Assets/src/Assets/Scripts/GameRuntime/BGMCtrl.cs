/*
 * Inst points at the most recent instance and is cleared only when that instance is destroyed.
 * m_IsPlaying follows only Play and Stop. Pause and Mute leave it unchanged, so IsPlaying stays
 * true while the music is paused or muted.
 */
using UnityEngine;

// The scene's background music: plays, stops, pauses and mutes its AudioSource as the settings and the
// panels (voice recording, ads, chat) ask.
[RequireComponent(typeof(AudioSource))]
public class BGMCtrl : MonoBehaviour
{
	public static BGMCtrl Inst;

	public bool m_PlayOnStart = true;

	private AudioSource m_AudioSource;

	private bool m_IsPlaying;

	private void Awake()
	{
		Inst = this;
		m_AudioSource = GetComponent<AudioSource>();
	}

	private void Start()
	{
		// Autoplay also needs music enabled in GameSettings at Start; otherwise Play must be
		// called later.
		if (m_PlayOnStart && GameSettings.Inst.MusicEnable)
		{
			Play();
		}
	}

	private void OnDestroy()
	{
		if (Inst == this)
		{
			Inst = null;
		}
	}

	public AudioSource AudioSource
	{
		get { return m_AudioSource; }
	}

	public bool IsPlaying
	{
		get { return m_IsPlaying; }
	}

	public void Play()
	{
		m_IsPlaying = true;
		m_AudioSource.Play();
	}

	public void Stop()
	{
		m_IsPlaying = false;
		m_AudioSource.Stop();
	}

	public void SetPlay(bool play)
	{
		if (play)
		{
			Play();
		}
		else
		{
			Stop();
		}
	}

	public void Pause(bool pause)
	{
		if (pause)
		{
			m_AudioSource.Pause();
		}
		else
		{
			m_AudioSource.UnPause();
		}
	}

	public void Mute()
	{
		m_AudioSource.mute = true;
	}

	public void UnMute()
	{
		m_AudioSource.mute = false;
	}
}
