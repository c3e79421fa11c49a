/*
 * Plays pooled sound effects, narration and fading loops through a manager object that creates
 * itself on first use and survives scene loads. The static Play and Stop methods check the
 * instance and the item, then call the matching Do method, which takes an AudioSource from the
 * pool and records an AudioState for it. Update walks those states each frame, driving loop fades
 * and returning finished sources to the pool. Timing uses real time since startup, so fades and
 * throttling ignore the time scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    static SoundManager _inst;

    /// <summary>
    /// The object is created only while the application is playing, so outside play mode this stays
    /// null and every static entry point does nothing. AddComponent runs Awake at once, so the
    /// lists exist before _inst is set.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            if (_inst == null && Application.isPlaying)
            {
                GameObject go = new GameObject("SoundManager");
                go.AddComponent<AudioListener>();
                DontDestroyOnLoad(go);
                _inst = go.AddComponent<SoundManager>();
            }
            return _inst;
        }
    }
    
    /// <summary>
    /// There is one entry per AudioClip recording when it last started, so the minInterval throttle
    /// is shared by all AudioItems that use that clip.
    /// </summary>
    struct AudioKey
    {
        public AudioClip key;
        
        public float lastTime;
    }
    
    /// <summary>
    /// This is a struct, so every change must be written back into m_ActiveAudioSources by index,
    /// as Update and the stop methods do.
    /// </summary>
    struct AudioState
    {
        public AudioSource audio;
        
        public float stateTime;
        
        public float length;

        public bool isFadingIn;
        
        public bool isFadingOut;
        
        public float fadeTime;
        
        public float fadeOutStartVolume;
        
        public AudioItem item;
    }

    List<AudioKey> m_Keys;

    List<AudioSource> m_PooledAudioSources;

    List<AudioState> m_ActiveAudioSources;

    int m_MuteCounter;

    AudioSource m_LastNarrator;
    
    void Awake()
    {
        m_Keys = new List<AudioKey>();
        m_ActiveAudioSources = new List<AudioState>();
        m_PooledAudioSources = new List<AudioSource>();
        m_MuteCounter = 0;
        AddPool(16);
    }
    
    void Update()
    {
        int index = 0;
        // Entries are removed in place, so the index only advances when the current entry stays;
        // RemoveAt shifts the next entry into this slot.
        while (index < m_ActiveAudioSources.Count)
        {
            var item = m_ActiveAudioSources[index];
            AudioState state = item;
            if (item.audio.loop)
            {
                if (state.isFadingIn)
                {
                    // The fade-in is linear: with fadeTime 2 and item volume 0.8, one second in
                    // gives 0.4. A fadeTime of 0 fails this test at once and jumps straight to
                    // full volume, so there is no division by zero.
                    if (Time.realtimeSinceStartup - state.stateTime < state.fadeTime)
                    {
                        state.audio.volume = state.item.volume * ((Time.realtimeSinceStartup - state.stateTime) / state.fadeTime);
                    }
                    else
                    {
                        state.audio.volume = state.item.volume;
                        state.isFadingIn = false;
                    }
                    m_ActiveAudioSources[index] = state;
                    index++;
                }
                else if (state.isFadingOut)
                {
                    if (Time.realtimeSinceStartup - state.stateTime < state.fadeTime)
                    {
                        // The volume falls from the value captured when the stop began: from 0.6
                        // over 2 seconds, 0.5 seconds in gives 0.45.
                        state.audio.volume = state.fadeOutStartVolume * (1f - (Time.realtimeSinceStartup - state.stateTime) / state.fadeTime);
                        m_ActiveAudioSources[index] = state;
                        index++;
                    }
                    else
                    {
                        // Once the fade ends, the source is cleared, hidden and pooled; the index
                        // is not advanced because the list has shifted.
                        state.audio.volume = 0;
                        state.isFadingOut = false;
                        state.audio.clip = null;
                        state.audio.gameObject.SetActive(false);
                        m_PooledAudioSources.Add(state.audio);
                        m_ActiveAudioSources.RemoveAt(index);
                    }
                }
                else
                {
                    index++;
                }
            }
            else
            {
                // some platform does not report "isPlaying" correctly,
                // so we have to do a safe test here.
                if (Time.realtimeSinceStartup - state.stateTime > state.length + 1f)
                {
                    // One-shot sources are recycled one second after their clip length. A narrator
                    // source is forgotten here so that a later narration does not stop the source
                    // after it has been reused.
                    if (m_LastNarrator == state.audio)
                        m_LastNarrator = null;
                    state.audio.clip = null;
                    state.audio.gameObject.SetActive(false);
                    m_PooledAudioSources.Add(state.audio);
                    m_ActiveAudioSources.RemoveAt(index);
                }
                else
                {
                    index++;
                }
            }
        }
    }

    /// <summary>
    /// The previous narration is stopped before the next starts. If the new clip is throttled,
    /// DoPlayOnce returns null and no narrator is remembered.
    /// </summary>
    void DoPlayNarrator(AudioItem clip)
    {
        if (m_LastNarrator != null)
        {
            m_LastNarrator.Stop();
        }
        m_LastNarrator = DoPlayOnce(clip);
    }
    
    AudioSource DoPlayOnce(AudioItem clip)
    {
        int key = FindKey(clip);
        var keyValue = m_Keys[key];
        // lastTime starts at -1000, so the first play of a clip passes. With minInterval 0.1, a
        // play at 5.00 s goes through, while one at 5.05 s is dropped and returns null.
        if (Time.realtimeSinceStartup - keyValue.lastTime > clip.minInterval)
        {
            keyValue.lastTime = Time.realtimeSinceStartup;
            m_Keys[key] = keyValue;
            AudioSource audio = RequireFromPool(clip, false, 0);
            audio.volume = 1;
            audio.PlayOneShot(clip.clip, clip.volume);
            if (audio.pitch == 0) {
                Debugger.LogWarning("Pitch is zero:" + clip.clip.name);
            }
            return audio;
        }
        return null;
    }
    
    /// <summary>
    /// The loop starts at volume 0. Update raises it to the item's volume over fadeTime because
    /// RequireFromPool marked the state as fading in.
    /// </summary>
    void DoPlayLoop(AudioItem clip, float fadeTime)
    {
        AudioSource audio = RequireFromPool(clip, true, fadeTime);
        audio.clip = clip.clip;
        audio.volume = 0f;
        audio.Play();
    }
    
    /// <summary>
    /// Entries are matched by AudioItem reference, not by clip. A fade-out starts on the first
    /// matching entry that is not already fading out, so one call stops one instance.
    /// </summary>
    void DoStopLoop(AudioItem clip, float fadeTime)
    {
        for (int i = 0; i < m_ActiveAudioSources.Count; ++i)
        {
            if (ReferenceEquals(m_ActiveAudioSources[i].item, clip))
            {
                var state = m_ActiveAudioSources[i];
                if (state.isFadingOut == false)
                {
                    state.isFadingIn = false;
                    state.isFadingOut = true;
                    state.stateTime = Time.realtimeSinceStartup;
                    state.fadeTime = fadeTime;
                    state.fadeOutStartVolume = state.audio.volume;
                    m_ActiveAudioSources[i] = state;
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Every active entry is marked, but only looping entries act on the fade flags in Update, so
    /// one-shot sounds still end on their length timer.
    /// </summary>
    void DoStopAllLoopButBGM(float fadeTime)
    {
        for (int i = 0; i < m_ActiveAudioSources.Count; ++i)
        {
            var state = m_ActiveAudioSources[i];
            state.isFadingIn = false;
            state.isFadingOut = true;
            state.stateTime = Time.realtimeSinceStartup;
            state.fadeTime = fadeTime;
            state.fadeOutStartVolume = state.audio.volume;
            m_ActiveAudioSources[i] = state;
        }
    }

    int FindKey(AudioItem clip)
    {
        for (int i = 0, cnt = m_Keys.Count; i < cnt; ++i)
        {
            if (m_Keys[i].key == clip.clip)
                return i;
        }
        AudioKey key = new AudioKey();
        key.key = clip.clip;
        key.lastTime = -1000;
        m_Keys.Add(key);
        return m_Keys.Count - 1;
    }
    
    void AddPool(int count)
    {
        for (int i = 0; i < count; ++i)
        {
            GameObject go = new GameObject("audio");
            go.SetActive(false);
            go.transform.parent = transform;
            AudioSource audio = go.AddComponent<AudioSource>();
            audio.playOnAwake = false;
            m_PooledAudioSources.Add(audio);
        }
    }

    /// <summary>
    /// Takes the first pooled source. When the pool is empty it grows by four and retries, so a
    /// source is always returned. The fade-in flag follows loop, and length comes from the clip for
    /// the one-shot timer.
    /// </summary>
    AudioSource RequireFromPool(AudioItem item, bool loop, float fadeTime)
    {
        if (m_PooledAudioSources.Count > 0)
        {
            AudioSource src = m_PooledAudioSources[0];
            m_PooledAudioSources.RemoveAt(0);
            src.gameObject.SetActive(true);
            src.loop = loop;
            AudioState state = new AudioState();
            state.audio = src;
            state.stateTime = Time.realtimeSinceStartup;
            state.length = item.clip.length;
            state.item = item;
            state.isFadingIn = loop;
            state.isFadingOut = false;
            state.fadeTime = fadeTime;
            m_ActiveAudioSources.Add(state);
            return src;
        }
        AddPool(4);
        return RequireFromPool(item, loop, fadeTime);
    }

    /// <summary>
    /// Each public entry point skips silently when the manager is missing or disabled, or when the
    /// item has no clip.
    /// </summary>
    public static void PlayNarrator(AudioItem clip)
    {
        if (Instance != null
            && Instance.enabled
            && clip != null
            && clip.clip != null)
        {
            Instance.DoPlayNarrator(clip);
        }
    }

    public static void PlayOnce(AudioItem clip)
    {
        if (Instance != null 
            && Instance.enabled
            && clip != null
            && clip.clip != null)
        {
            Instance.DoPlayOnce(clip);
        }
    }
    
    public static void PlayLoop(AudioItem clip, float fadeTime)
    {
        if (Instance != null 
            && Instance.enabled
            && clip != null
            && clip.clip != null)
        {
            Instance.DoPlayLoop(clip, fadeTime);
        }
    }

    public static void StopLoop(AudioItem clip, float fadeTime)
    {
        if (Instance != null 
            && Instance.enabled
            && clip != null
            && clip.clip != null)
        {
            Instance.DoStopLoop(clip, fadeTime);
        }
    }
    
    public static void StopAllLoopButBGM(float fadeTime)
    {
        if (Instance != null
            && Instance.enabled)
        {
            Instance.DoStopAllLoopButBGM(fadeTime);
        }
    }

    /// <summary>
    /// A disabled component blocks new plays and also gets no Update, so fades and recycling wait
    /// until it is enabled again.
    /// </summary>
    public static void Enable(bool enable)
    {
        if (Instance != null)
        {
            Instance.enabled = enable;
        }
    }

    /// <summary>
    /// Calls nest: audio is paused while the count is above zero and resumed when it drops to zero
    /// or below, so each increment needs one matching decrement.
    /// </summary>
    public static void IncrementMuteCounter()
    {
        if (Instance != null)
        {
            if (++Instance.m_MuteCounter > 0)
            {
                AudioListener.pause = true;
            }
        }
    }

    public static void DecrementMuteCounter()
    {
        if (Instance != null)
        {
            if (--Instance.m_MuteCounter <= 0)
            {
                AudioListener.pause = false;
            }
        }
    }
}

/// <summary>
/// Serializable sound setting. volume is both the loop's target volume and the one-shot scale, and
/// minInterval is the minimum number of seconds between starts of the same clip.
/// </summary>
[Serializable]
public class AudioItem
{
  public AudioClip clip;

  public float volume = 1;

  public float minInterval = 0.1f;

  public Vector2 pitchRandom = Vector2.one;
}
