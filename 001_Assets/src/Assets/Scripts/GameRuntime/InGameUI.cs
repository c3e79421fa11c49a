/*
 * Controls the in-game black fade overlay, the background music and a few start-up tasks, and
 * exposes itself through the static Inst set in Awake. Start makes the overlay fully black and
 * starts or stops music according to settings. FadeScreen later fades the overlay out, and IsBlack
 * reports whether it still fully covers the screen. Music follows GameSettings' music change
 * event, and FadeBGM tweens the music volume down or back up. A coroutine briefly shows every
 * distinct character from the random name table in a Text, then destroys that Text's object.
 */
using System.Collections;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGameUI : MonoBehaviour
{
    public static InGameUI Inst;

    public CanvasGroup m_Black;
    public float m_FadeDuration = 0.5f;
    public float m_BGMFadeVolume = 0.1f;
    public float m_BGMFadeDuration = 0.3f;

    public GameObject m_MatchTips;
    public FriendInvitePanel m_FriendInvitePanel;
    public Text m_CacheText;

    private BGMCtrl m_BGMCtrl;

    void Awake()
    {
        Inst = this;
        m_BGMCtrl = GetComponent<BGMCtrl>();

        if (GameSettings.Inst != null)
        {
            GameSettings.Inst.OnMusicChanged += UpdateSettings;
        }
    }

    /// <summary>
    /// Adds each character only the first time it appears; e.g. names "Ann" and "Bob" give "AnBob".
    /// The text stays for 0.1 seconds, then its object is destroyed.
    /// </summary>
    IEnumerator CacheText()
    {
        if (m_CacheText != null)
        {
            HashSet<char> allNames = new HashSet<char>();
            var sb = new StringBuilder();
            sb.Capacity = 1024;
            foreach (var name in LocalResources.RandomNameTable)
            {
                for (int i = 0; i < name.Name.Length; i++)
                {
                    var str = name.Name[i];
                    if (!allNames.Contains(str))
                    {
                        allNames.Add(str);
                        sb.Append(str);
                    }
                }
            }

            m_CacheText.text = sb.ToString();
            yield return Yielders.GetWaitForSeconds(0.1f);
            Destroy(m_CacheText.gameObject);
        }

        yield return null;
    }

    void OnDestroy()
    {
        if (GameSettings.Inst != null)
        {
            GameSettings.Inst.OnMusicChanged -= UpdateSettings;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (m_MatchTips != null)
        {
            m_MatchTips.SetActive(GameRuntimeMP.MatchMode);
        }
        if(LoadingGameTips.Inst != null)
            LoadingGameTips.Inst.HideBlack();
        
        // Starts fully black, so the scene stays covered until FadeScreen is called.
        m_Black.gameObject.SetActive(true);
        m_Black.alpha = 1;
        PlayBGM(GameSettings.Inst.MusicEnable);

        if (GameRuntimeMP.WitnessMode)
        {
            m_FriendInvitePanel.StartPollingQuery();
        }
        if (StatisticsReport.Inst != null)
        {
            StatisticsReport.Inst.LossStat("InGameUI");
            StatisticsReport.Inst.ActiveStat("InGameUI");
        }
        StartCoroutine(CacheText());
    }

    void UpdateSettings()
    {
        PlayBGM(GameSettings.Inst.MusicEnable);
        SoundManager.Enable(GameSettings.Inst.SoundEnable);
    }

    void PlayBGM(bool play)
    {
        // Starts or stops only when the playing state differs, so repeated settings events do not
        // restart the track.
        if (m_BGMCtrl != null)
        {
            if (m_BGMCtrl.IsPlaying != play)
            {
                if (play) m_BGMCtrl.Play();
                else m_BGMCtrl.Stop();
            }
        }
    }
    
    public void FadeBGM(bool fade, float fadeVolume = -1)
    {
        if (m_BGMCtrl != null && m_BGMCtrl.AudioSource != null)
        {
            // Stops any running volume tween first, so two fades never run at once.
            m_BGMCtrl.AudioSource.DOKill();
            if (fade)
            {
                // -1 means use m_BGMFadeVolume: FadeBGM(true) fades to 0.1 by default,
                // FadeBGM(true, 0.3f) fades to 0.3, and FadeBGM(false) returns to 1.
                fadeVolume = (fadeVolume == -1) ? m_BGMFadeVolume : fadeVolume;
                m_BGMCtrl.AudioSource.DOFade(fadeVolume, m_BGMFadeDuration);
            }
            else
            {
                m_BGMCtrl.AudioSource.DOFade(1f, m_BGMFadeDuration);
            }
        }
    }

    public void SetBlack()
    {
        m_Black.gameObject.SetActive(true);
        m_Black.alpha = 1;
    }

    public void FadeScreen()
    {
        if (LoadingGameTips.Inst != null)
            LoadingGameTips.Inst.HideAndDestroy();
        // The overlay is deactivated only when the fade completes; IsBlack turns false as soon as
        // alpha drops to 0.99 or below.
        m_Black.DOFade(0, m_FadeDuration).OnComplete(()=> m_Black.gameObject.SetActive(false));
    }

    public bool IsBlack()
    {
        return m_Black.gameObject.activeSelf && m_Black.alpha > 0.99f;
    }
}
