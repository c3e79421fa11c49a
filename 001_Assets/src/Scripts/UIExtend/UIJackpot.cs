/*
 * Drives the jackpot screen's widgets: a gashapon machine animation, a guide hint for giving,
 * per-player give buttons, and a match-found panel that starts the jackpot game. The machine is a
 * chain of timed steps. Each step uses a string-named Invoke to schedule the next one, and the
 * last step reports completion and then hides balls one at a time. The give guide and give items
 * both poll every frame. The guide watches the rank list and the guide-completion flag, which a
 * successful give sets. The give items read a static per-role state table and the shared jackpot
 * give counters.
 */
using Delegates;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

#region Gashapon

public class GashaponMachine : MonoBehaviour
{
    public Transform m_CircleContainer;
    public GameObject m_Effector;
    public float m_EffectorDuration = 3;
    public Transform m_Rocker;
    public AudioItem m_RockerAudio;
    public AudioItem m_CollideAudio;

    /// <summary>
    /// Number of balls hidden per run. It is compared after the increment, so a value of 0 or 1
    /// still hides exactly one ball. With 5, DropBall fires at 0, 0.17, 0.34, 0.51 and 0.68
    /// seconds.
    /// </summary>
    private int m_DropTotal;
    private VoidCallback m_OnFinish;

    private void Awake()
    {
        Reset();
    }

    /// <summary>
    /// Timeline with m_EffectorDuration 3: the rocker shakes at 0.5s, the effect turns on at 0.75s
    /// and the collide sound plays at 1.0s. The effect turns off at 3.75s, and onFinish and the
    /// first drop both come at 5.25s.
    /// </summary>
    public void StartGashaponMachine(int dropTotal, VoidCallback onFinish)
    {
        m_DropTotal = dropTotal;
        m_OnFinish = onFinish;
        Invoke("ShakeRocker", 0.5f);
        Invoke("StartEffector", 0.75f);
        Invoke("PlayEffectorAudio", 1f);
    }

    /// <summary>
    /// Brings back only the balls that are hidden, each at a random integer x in [-150,150) and y
    /// in [0,300), because integer Random.Range excludes its maximum. Balls that are still visible
    /// keep their positions.
    /// </summary>
    public void Reset()
    {
        // circle初始化
        m_Effector.SetActive(false);
        for (int i = 0; i < m_CircleContainer.childCount; i++)
        {
            Transform circle = m_CircleContainer.GetChild(i);
            if (!circle.gameObject.activeSelf)
            {
                circle.gameObject.SetActive(true);
                circle.localPosition = new Vector2(UnityEngine.Random.Range(-150, 150), UnityEngine.Random.Range(0, 300));
            }
        }
    }

    void ShakeRocker()
    {
        // Snaps the rocker to 6 degrees first so the swing always starts from the same angle. It
        // then goes down to -20 over 0.25s and back to 6 over 0.5s.
        m_Rocker.localRotation = Quaternion.Euler(new Vector3(0, 0, 6));
        Sequence seq = DOTween.Sequence();
        seq.Append(m_Rocker.DORotate(new Vector3(0, 0, -20), 0.25f, RotateMode.Fast));
        seq.Append(m_Rocker.DORotate(new Vector3(0, 0, 6), 0.5f, RotateMode.Fast));
        seq.Play();
        SoundManager.PlayOnce(m_RockerAudio);
    }

    void StartEffector()
    {
        m_Effector.SetActive(true);
        Invoke("StopEffector", m_EffectorDuration);
    }

    void PlayEffectorAudio()
    {
        SoundManager.PlayOnce(m_CollideAudio);
    }

    void StopEffector()
    {
        m_Effector.SetActive(false);
        Invoke("StartDropBall", 1.5f);
    }

    void StartDropBall()
    {
        // The finish callback runs at the same moment as the first drop. Resetting dropCount lets
        // a later run count from zero again.
        if (m_OnFinish != null)
        {
            m_OnFinish();
        }
        dropCount = 0;
        InvokeRepeating("DropBall", 0, 0.17f);
    }

    int dropCount = 0;
    void DropBall()
    {
        GameObject obj = FindLoweastBall();
        obj.SetActive(false);
        dropCount++;
        if (dropCount >= m_DropTotal)
        {
            CancelInvoke("DropBall");
        }
    }

    /// <summary>
    /// Picks the active child with the smallest local y. The activeSelf test on the current pick
    /// lets the scan move off child 0 when child 0 is already hidden. Example: ys [50 hidden, 120,
    /// 30] gives the third child.
    /// </summary>
    GameObject FindLoweastBall()
    {
        Transform loweast = m_CircleContainer.GetChild(0);
        for (int i = 0; i < m_CircleContainer.childCount; i++)
        {
            Transform circle = m_CircleContainer.GetChild(i);
            if (circle.gameObject.activeSelf)
            {
                if (!loweast.gameObject.activeSelf || circle.localPosition.y < loweast.localPosition.y)
                {
                    loweast = circle;
                }
            }
        }
        return loweast.gameObject;
    }
}
#endregion

#region Jackpot giveguid
public class JackpotGiveGuide : MonoBehaviour
{
    public GameObject m_GuideObj;
    public int m_GuideID;
    public Transform m_RankContent;
    public Transform m_SecondPos;
    private Vector3 m_FirstPos;

    void Awake()
    {
        // Stores the starting world position before hiding the hint, so Update can move it back
        // from m_SecondPos.
        m_FirstPos = m_GuideObj.transform.position;
        m_GuideObj.SetActive(false);
    }

    void Update()
    {
        bool isComplete = LocalPlayerDatabase.IsGuideComplete(m_GuideID);
        // The hint shows only while the guide is incomplete and the rank list has more than two
        // children. Once the guide is complete, the whole object deactivates, and its Update stops
        // running.
        if (m_RankContent.childCount > 2 && !isComplete)
        {
            JackpotGiveItem item = m_RankContent.GetChild(1).gameObject.GetComponentInChildren<JackpotGiveItem>(true);
            // If the second row has no give item or shows the local player, who gets no give
            // button, the hint moves to m_SecondPos.
            if (item == null || item.m_RoleID == LocalPlayerDatabase.LoginInfo.roleID)
            {
                m_GuideObj.transform.position = m_SecondPos.position;
            }
            else
            {
                m_GuideObj.transform.position = m_FirstPos;
            }
            m_GuideObj.SetActive(true);
            this.gameObject.SetActive(true);
        }
        else if (isComplete == true)
        {
            m_GuideObj.SetActive(false);
            this.gameObject.SetActive(false);
        }
        else
        {
            m_GuideObj.SetActive(false);
        }
    }
}

#endregion

#region Jackpot give item
public class JackpotGiveItem : MonoBehaviour
{
    public Button m_GiveBtn;
    public Button m_DisableGiveBtn;
    public int m_GuideID;
    public AudioItem m_Audio;
    [HideInInspector]
    public uint m_RoleID;
    [HideInInspector]
    public string m_AccountName;

    /// <summary>
    /// Static, so it is shared by every give item and keyed by role ID. An absent key reads as 0,
    /// meaning the player can still be given to. A value of 1 means already given. A value of 2
    /// means the recipient is at its limit.
    /// </summary>
    private static Dictionary<uint, int> DicGiveStates = new Dictionary<uint, int>();
    private int GiveState
    {
        get { return DicGiveStates.ContainsKey(m_RoleID) ? DicGiveStates[m_RoleID] : 0; }
    }

    private bool GiveOut
    {
        // True once giveCnt reaches giveTotalCnt. It is false while JackpotInfo is null.
        get { return LocalPlayerDatabase.JackpotInfo != null && !(LocalPlayerDatabase.JackpotInfo.giveCnt < LocalPlayerDatabase.JackpotInfo.giveTotalCnt); }
    }

    void Start()
    {
        m_GiveBtn.gameObject.SetActive(false);
        m_DisableGiveBtn.gameObject.SetActive(false);

        m_GiveBtn.onClick.AddListener(OnClicked);
        m_DisableGiveBtn.onClick.AddListener(OnClicked);
    }

    void Update()
    {
        // Rows for the local player or for role ID 0 never show either button, since Start hid
        // both.
        if (LocalPlayerDatabase.JackpotInfo != null && m_RoleID > 0 && m_RoleID != LocalPlayerDatabase.LoginInfo.roleID)
        {
            // With state 0 and the limit not reached, only Give shows. With state 2, or with the
            // limit reached, only Disabled shows. With state 1, neither shows. Example: giveCnt 3,
            // giveTotalCnt 3 and state 0 shows Disabled.
            m_GiveBtn.gameObject.SetActive(!GiveOut && GiveState == 0);
            m_DisableGiveBtn.gameObject.SetActive(GiveState != 1 && (GiveOut || GiveState == 2));
        }
    }

    public void SetInfo(uint roleID, string accountName, int state)
    {
        m_RoleID = roleID;
        m_AccountName = accountName;

        DicGiveStates[m_RoleID] = state;

    }

    void OnClicked()
    {
        if (GiveOut)
        {
            UILobby.Current.ShowTips(Localization.JackpotGiveLimitTips);
            return;
        }

        switch (GiveState)
        {
            case 1:
                break;
            case 2:
                UILobby.Current.ShowTips(Localization.JackpotGetLimitTips);
                break;
            // A request is sent only in state 0. The sound plays on send, not on reply.
            case 0:
                GameMessages.HttpRequestJackpotGiveSugarBean request = new GameMessages.HttpRequestJackpotGiveSugarBean();
                request.to = m_RoleID;
                GameHttpManager.Inst.Send<GameMessages.HttpResponseJackpotGiveSugarBean>(request, OnGiveSuccess);
                SoundManager.PlayOnce(m_Audio);
                break;
        }
    }

    void OnGiveSuccess(GameMessages.HttpResponseJackpotGiveSugarBean response)
    {
        // Takes the server's count, so GiveOut updates for every row. Going through SetInfo lets
        // Update swap the buttons on the next frame.
        LocalPlayerDatabase.JackpotInfo.giveCnt = response.giveCnt;
        SetInfo(m_RoleID, m_AccountName, (response.ret == 0) ? 1 : 2);
        if (response.ret == 0)
        {
            string tips = string.Format(Localization.JackpotGiveSuccessTips, LocalPlayerDatabase.Settings.jackpotGiveSugarBean, Localization.SugarBean, m_AccountName);
            UILobby.Current.ShowTips(tips);
        }
        else
        {
            UILobby.Current.ShowTips(Localization.JackpotGetLimitTips);
        }

        if (!LocalPlayerDatabase.IsGuideComplete(m_GuideID))
        {
            // Completing this guide ID is what hides JackpotGiveGuide when the two share an ID.
            LocalPlayerDatabase.SetGuide(m_GuideID);
        }
    }
}
#endregion

#region jackpot start

public class JackpotMatchSuccess : MonoBehaviour
{
    public HeadItem[] m_HeadItems;

    public Text[] m_SugarBeans;
    public AudioItem m_Audio;
    void Awake()
    {
        for (int i = 0; i < m_HeadItems.Length; i++)
        {
            m_HeadItems[i].gameObject.SetActive(false);
        }
    }

    public void SetInfo(GameMessages.PartnerInfo[] infos)
    {
        // Stops at the shortest of the three arrays. Any head items beyond that stay hidden from
        // Awake.
        for (int i = 0; i < infos.Length && i < m_HeadItems.Length && i < m_SugarBeans.Length; i++)
        {
            GameMessages.PartnerInfo partner = infos[i];
            m_HeadItems[i].gameObject.SetActive(true);
            m_HeadItems[i].SetInfo(partner.roleID, partner.publicInfo);
            m_SugarBeans[i].text = StringUtility.FormatAmount(partner.sugarBean);
        }

        SoundManager.PlayOnce(m_Audio);

        Invoke("StartJackpotGame", 2f);
    }

    void StartJackpotGame()
    {
        Debugger.Log("StartJackpotGame");
        // The final lambda reports a jackpot start timeout back to the lobby.
        EnterMainGame.Inst.StartGame(0, GameMessages.JoinType.NONE, null, 0, 0, GameMessages.GamePlayMode.JACKPOT, null, () =>
        {
            GameLobbyUI.OnStartGameTimeOut(GameMessages.GamePlayMode.JACKPOT, 0);
        });
    }

}
#endregion
