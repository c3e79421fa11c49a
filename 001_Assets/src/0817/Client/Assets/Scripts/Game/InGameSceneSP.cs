/*
 * Runs a single-player round against a local simulation, LocalServerSP. Awake checks login, reads
 * the player's skin add-ons, loads settings, sizes the border and starts the server before the
 * base scene initialises. Spawning, steering and deletion requests are not applied here; each is
 * queued as a command through LocalServerSP.AddCmd. Pause state lives in the server. m_TimeStart
 * is set in Awake and reset by ResetTimeLimit, and TimeLeft and TimeElapsed are both measured from
 * it.
 */
using UnityEngine;

public class InGameSceneSP : InGameScene
{
    /// <summary>
    /// Tuning values handed to LocalServerSP.Start in Awake. Serializable, so they can be edited in
    /// the inspector on the settings asset.
    /// </summary>
    [System.Serializable]
    public class SceneParams
    {
        /// <summary>
        /// Used for the border's position and scale and returned by Radius.
        /// </summary>
        public float radius = 50f;

        public AnimationCurve scoreWidth;
        public AnimationCurve scoreLength;
        public AnimationCurve widthRotateNormal;
        public AnimationCurve widthRotateFast;

        public float physicsTimeStep = 0.05f;
        public float frameStep = 1f;
        public float collisionThreshold = 0.8f;

        public float initialBeanSigma = 2f;
        public float initialBeanMin = 0.8f;
        public float initialBeanMax = 1.2f;
        public uint initialBeanCount = 1000;

        public float accelarateScoreInterval = 0.2f;
        public float accelarateScoreLost = 0.1f;
        public float accelarateScoreRatio = 1f;

        public float baseScore = 0.2f;
        public float scoreScale = 100f;
        public float scoreVisualScale = 0.7f;
        public float devourBase = 0.5f;
        public float devourScale = 1.5f;
        public float devourDegree = 120f;
        public float dieScoreBase = 2.5f;
        public float dieScoreCountRatio = 3f;
        public float dieScorePercent = 0.6f;
        public float dieScoreRandOffset = 0.6f;
        public float dieScoreVisualScale = 0.7f;
        public int headTestStart = 1;
        public float headTestEndFactor = 0.8f;

        public float linearAccelartion = 10f;
        public float linearDeccelartion = 10f;
        public float linearSpeedNormal = 3f;
        public float linearSpeedFast = 5.3f;

        public int killBeanCount = 10;
        public int killBeanMaxPoint = 30;
        public float killBeanScoreRatio = 0.1f;

        public int compensateBeanCount = 2;
        public float compensateBeanThreshold = 30f;
        public float compensateBeanDistance = 4f;
        public float compensateBeanRadius = 2f;
        public float compensateBeanInterval = 2f;

        public float aiAccelarateMinScore = 10f;
        public float aiKillMinScore = 30f;
    }


    /// <summary>
    /// Seconds allowed. TimeLeft subtracts the time since m_TimeStart, so a limit of 120 started at
    /// t=10 gives 90 at t=40. Nothing here clamps it, so it can go negative.
    /// </summary>
    public float m_TimeLimit;
    public DynamicPrefab m_SettingsPrefab;

    public UIPage m_InGameInfinteEndUI;

    private InGameSceneSPSettings m_Settings;
    private float m_TimeStart;

    // avatar hang widget
    private int m_PlayerHangWidgetID;
    private int m_PlayerDecorationID;

    #region MonoBehaviour
    public static InGameSceneSP Inst;
    void Awake()
    {
        // Assigned before the login check, so Inst is set even when the scene redirects to
        // Loading.
        Inst = this;

        // With no login info, the method returns before the server starts and before base.Awake
        // runs.
        if (LocalPlayerDatabase.LoginInfo == null)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
            return;
        }

        int skinID = LocalPlayerDatabase.PlayerInfo.currentSkin.skinID;
        var skin = LocalPlayerDatabase.FindSkinRelationFromSkinID(skinID);
        m_PlayerHangWidgetID = skin.pendantID;
        // The decoration ID is the TypeId of the drop-item row for the skin's ornament, not the
        // ornament ID itself.
        m_PlayerDecorationID = LocalResources.DropItemTable.Get(skin.ornamentID).TypeId;

        m_Settings = m_SettingsPrefab.As<InGameSceneSPSettings>();

        m_Border.gameObject.SetActive(true);
        // The border centre is placed at (radius, radius), for example (50, 50) by default. Center
        // reads this position back.
        m_Border.transform.position = m_Settings.m_SceneParams.radius * Vector2.one;
        m_Border.localScale = Vector3.one * m_Settings.m_SceneParams.radius;

        m_TimeStart = Time.time;

        // Must run before base.Awake so the server exists when the base scene initialises.
        // m_WidthToView comes from the base class.
        LocalServerSP.Start(m_Settings.m_SceneParams, m_Settings.m_ServerParams, m_WidthToView);
        
        base.Awake();
    }

    void Update()
    {
        // Pressing Q toggles pause.
        if (Input.GetKeyDown(KeyCode.Q))
            Pause(!IsPaused);
    }

    void OnDestroy()
    {
        // Stopped both here and on quit, so the server is shut down on either exit path.
        LocalServerSP.Stop();
    }

    void OnApplicationPause(bool pause)
    {
        Debugger.Log("OnApplicationPause " + pause);
        Pause(pause);
    }

    void OnApplicationQuit()
    {
        LocalServerSP.Stop();
    }

    /// <summary>
    /// Relive is offered only while today's ad count for infinite relive is positive. If CheckHasAd
    /// runs its first callback, the confirm dialog is shown and its last callback opens the end
    /// page. Its second callback, or no ads left, goes straight to the end page.
    /// </summary>
    public void OnDie()
    {
        var adLeftCount = LocalPlayerDatabase.GetADdataInfo(GameMessages.ADawardType.AD_INFINTE_RELIVE);
        if (adLeftCount.adCntTdy > 0)
            AdSDKManager.Inst.CheckHasAd(() =>
            {
                ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.InfiniteRelive, null, null, () =>
                {
                    UILobby.Current.GoToPage(m_InGameInfinteEndUI);
                });
            }, () =>
            {
                UILobby.Current.GoToPage(m_InGameInfinteEndUI);
            });
        else
            UILobby.Current.GoToPage(m_InGameInfinteEndUI);
    }

    public bool IsPaused { get { return LocalServerSP.IsPaused; } }
    public void Pause(bool pause)
    {
        LocalServerSP.Pause(pause);
    }

    public override void SetSlitherNameInfo(Slither slither, uint id)
    {
        // AI slithers take their skin and name from the server.
        if (id != PlayerID)
        {
            slither.Body.SetSkinID((int)LocalServerSP.GetAISkinID(id));
            slither.name = GetSlitherName(id);
        }
        else
        {
            slither.Body.SetSkinID(LocalPlayerDatabase.PlayerInfo.currentSkin.skinID);

            // avatar hang widget
            slither.Body.SetHangWidget(m_PlayerHangWidgetID);
            slither.Body.SetDecorationID(m_PlayerDecorationID);

            // In testing mode, local input is turned off for the player's slither.
            if (m_Settings.m_ServerParams.testing)
                PlayerController.Inst.m_EnableLocalControl = false;
        }
    }

    public override void SendSlitherCmd(Vector2 turnDir, bool accelarating)
    {
        // Queued only; the slither changes once the server processes the command.
        LocalServerSP.AddCmd(new LocalServerSP.SetSlitherPlayer()
        {
            playerID = PlayerID,
            accelarating = accelarating,
            turnDir = turnDir
        });
    }

    void ClearLocalCache()
    {
        BeanManager.Inst.Clear();

        // Iterates backwards so RemoveAt does not shift entries not yet visited.
        for (int i = m_AllSlithers.Count - 1; i >= 0; i--)
        {
            Destroy(m_AllSlithers[i].gameObject);
            m_AllSlithers.RemoveAt(i);
        }
    }

    #endregion

    public string GetSlitherName(uint id)
    {
        // The player's name comes from its own slither object while a controller exists; every
        // other ID is looked up on the server.
        if (id == PlayerID && PlayerController.Inst != null)
            return PlayerController.Inst.Slither.name;
        return LocalServerSP.GetAIName(id);
    }

    public void ResetTimeLimit(float timelimit)
    {
        m_TimeLimit = timelimit;
        // Restarts the clock as well, so the new limit counts from now.
        m_TimeStart = Time.time;
    }

    public void GenerateBeansFromShape(ShapeSampler shape, float minVal, float maxVal, bool playerRelative)
    {
        var poss = shape.Sample();
        for (int i = 0; i < poss.Count; ++i)
        {
            var p = poss[i];
            // Offsets are mapped onto the head's axes: x along right, y along up, z along forward.
            // An offset of (1, 2, 0) lands at head + right + 2·up.
            if (playerRelative)
            {
                var head = PlayerController.Inst.SlitherBody.m_Head;
                p = head.position + p.x * head.right + p.y * head.up + p.z * head.forward;
            }
            // The point is converted to Vector2 here, so any z component is dropped. Each bean
            // gets a random value between minVal and maxVal.
            GenerateBean(p, Random.Range(minVal, maxVal));
        }
    }

    public void GenerateBean(Vector2 pos, float value)
    {
        LocalServerSP.AddCmd(new LocalServerSP.GenerateBean()
        {
            pos = pos,
            val = value
        });
    }
    public void CreatePlayer(float initialScore, bool firstInCenter)
    {
        // Clears local beans and slither objects first, so stale visuals are gone before the
        // server recreates the player.
        ClearLocalCache();

        LocalServerSP.AddCmd(new LocalServerSP.CreatePlayer()
        {
            initialScore = initialScore,
            playerID = PlayerID,
            firstInCenter = firstInCenter,
            skinID = (uint)LocalPlayerDatabase.PlayerInfo.currentSkin.skinID
        });
    }
    public void CreateAI(string slitherName, int aiLevel, float score)
    {
        LocalServerSP.AddCmd(new LocalServerSP.CreateAI()
        {
            slitherName = slitherName,
            aiLevel = aiLevel,
            score = score
        });
    }

    /// <summary>
    /// Changes bean count, compensation threshold and AI count on the running server through the
    /// command queue.
    /// </summary>
    public void AdjustSceneParams(uint initialBeanCount, float compensateBeanThreshold, int aiCount)
    {
        LocalServerSP.AddCmd(new LocalServerSP.AdjustSceneParams()
        {
            initialBeanCount = initialBeanCount,
            compensateBeanThreshold = compensateBeanThreshold,
            aiCount = aiCount
        });
    }

    public void DestroyAllBeans()
    {
        LocalServerSP.AddCmd(new LocalServerSP.DeleteAllBeans());
    }
    public void DestroyAllSlithers()
    {
        LocalServerSP.AddCmd(new LocalServerSP.DeleteAllSlithers());
    }

    #region Accesor
    /// <summary>
    /// Measured from m_TimeStart, so it also restarts after ResetTimeLimit.
    /// </summary>
    public float TimeElapsed { get { return Time.time - m_TimeStart; } }
    public InGameSceneSPSettings Settings { get { return m_Settings; } }
    #endregion

    protected override void InvokeGameOver()
    {
        base.InvokeGameOver();
    }

    #region InGameScene
    public override float Radius { get { return m_Settings.m_SceneParams.radius; } }
    public override float TimeLeft { get { return m_TimeLimit - (Time.time - m_TimeStart); } }
    public override Vector2 Center { get { return m_Border.transform.position; } }
    /// <summary>
    /// Reads LoginInfo directly, so it depends on Awake's login check having passed.
    /// </summary>
    public override uint PlayerID { get { return LocalPlayerDatabase.LoginInfo.roleID; } }
    #endregion

}
