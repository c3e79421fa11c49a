/*
 * Pops up a card naming the prop that killed the player in single mode. It fades the card in,
 * rolls the prop display, and queues a bottom slogan the first time each prop title is seen.
 * OnRpcKiller looks up the damage type, fills in the icon and quality, and calls Show. Show fades
 * in after a delay that is longer when the screen is black, and schedules Hide for three seconds
 * later. Titles already announced are kept in PlayerPrefs as a bar-separated string, loaded in
 * Awake and appended in RollProps.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class InGameDeathBenefitsUI : GameNetBehaviour
{
    public GameObject m_Container;
    public Image m_PropsIcon;
    public UIStateImage m_Quality;
    public GameObject m_ScrollProps;
    public static InGameDeathBenefitsUI Inst;
    private CanvasGroup m_Alpha;
    public float m_ShowDuration = 0.2f;
    public float m_ShowDelayTime = 1.0f;
    /// <summary>
    /// This offset is added to every fade-in delay. With the defaults, a black screen waits 1.3 s
    /// and otherwise 0.3 s before the 0.2 s fade starts.
    /// </summary>
    public float m_ShowDelayOffset = 0.3f;
    private float m_HideDelayTime = 3.0f;
    private string m_AlreadyPlayedString = string.Empty;
    void Awake()
    {
        base.Awake();
        m_Alpha = m_Container.GetComponent<CanvasGroup>();
        if (InGameScene.Inst != null)
        {
            // The key is prefixed with the player id, so each player keeps their own list of props
            // already announced.
            m_AlreadyPlayedString = PlayerPrefs.GetString(InGameScene.Inst.PlayerID + "_InGameDeathBenefitsPlayed");
        }
        Hide();
    }
    void Start()
    {
        // Inst is assigned in Start, not Awake, so other objects' Awake cannot reach this instance
        // through it yet.
        Inst = this;
    }
    void LateUpdate()
    {
        if (PlayerController.Inst != null && !PlayerController.Inst.SlitherBody.Dead || InGameScene.Inst.IsGameOver)
        {
            // The timed Hide scheduled by Show is dropped as well, so an old timer cannot close a
            // later popup.
            CancelInvoke("Hide");
            Hide();
        }
    }

    void Show(string title, string content)
    {
        // Outside single mode nothing is shown.
        if (!GameRuntimeMP.SingleMode)
        {
            Hide();
            return;
        }
        m_Container.SetActive(true);
        if (InGameUI.Inst.IsBlack())
        {
            m_Alpha.alpha = 0;
            m_Alpha.DOFade(1.0f, m_ShowDuration).OnComplete(() => {

                StartCoroutine(RollProps(title, content));
            }).SetDelay(m_ShowDelayTime + m_ShowDelayOffset);
        }
        else
        {
            m_Alpha.alpha = 0;
            m_Alpha.DOFade(1.0f, m_ShowDuration).OnComplete(() => {

                StartCoroutine(RollProps(title, content));
            }).SetDelay(m_ShowDelayOffset);
        }
        Invoke("Hide", m_HideDelayTime);
    }
    public override void OnRpcKiller(GameMessages.RpcKiller msg)
    {
        byte damageType = msg.type;
        // Damage type 0 triggers no lookup and no popup.
        if (damageType != 0)
        {
            FlyBeanConfigInfo item = LocalResources.FlyBeanTypeConfigTable.Find(damageType);
            if (item != null)
            {
                m_PropsIcon.sprite = SpriteSource.Inst.FindSprite(item.PropsIconName);
                m_Quality.State = item.Quality;
                Show(item.Name, item.PropsFirstHint);
            }
        }
    }


    void Hide()
    {
        if (m_Container.activeSelf)
        {
            m_Container.SetActive(false);
            m_ScrollProps.SetActive(false);
        }
    }

    IEnumerator RollProps(string title, string content)
    {
        m_Container.SetActive(true);
        m_ScrollProps.SetActive(true);
        // The prop roll plays for two seconds before the slogan check.
        yield return Yielders.GetWaitForSeconds(2.0f);
        // The slogan is queued only if the title is not already contained in the stored string.
        // The title is then appended with a '|' separator and saved at once.
        if (!m_AlreadyPlayedString.Contains(title))
        {
            InGameSlogans.Inst.EnqueueBottomSlogan(title, content);
            m_AlreadyPlayedString += title + "|";
            PlayerPrefs.SetString(LocalPlayerDatabase.LoginInfo.roleID + "_InGameDeathBenefitsPlayed", m_AlreadyPlayedString);
            PlayerPrefs.Save();
        }
    }
}
