/*
 * Abstract base for a match scene. It holds the static instance, routes server messages to
 * slithers, fly beans and the bean manager, and drives the camera. Slithers and fly beans sit in
 * lists searched linearly by id. View-enter and view-exit messages create or destroy slithers, and
 * fly-bean syncs spawn pooled beans, update them and mark the missing ones devoured. LateUpdate
 * keeps the camera on the local player's head and tweens its size from body width. Subclasses
 * supply the player id, arena values, naming and command sending. OnGameEnd sets the game-over
 * flag, and BackToLobby refreshes player data when online before loading the lobby.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using DG.Tweening;

public abstract class InGameScene : GameNetBehaviour
{
	public Camera m_Camera;
	public AnimationCurve m_WidthToView;
    public float m_CameraViewAnimDuration = 1;
    public float m_CamaraViewFactor = 1f;
    public Transform m_Border;
    public DynamicPrefab m_BeanManager;
    public DynamicPrefab m_PlayerPrefab;
    public DynamicPrefab m_OtherPrefab;
    public Transform m_SlitherContainer;
    public Transform m_FlyBeanContainer;
	public string m_ActivityFlyBeanName;
    public TiledBackground m_Background;
    public LoadingGameTips m_LoadingGameTips;
    public UnityEvent OnGameEnd;
    [HideInInspector]
    public float m_ExtraViewSize = 1;
    public float m_CollisionThreshold = 0.9f;

	protected bool m_GameOver;
	/// <summary>
	/// Each new non-player slither takes the next value, so later arrivals draw above earlier ones;
	/// the player is fixed at 10000, above them all.
	/// </summary>
	protected int m_SortingOrderCounter = 0;
    protected List<Slither> m_AllSlithers = new List<Slither>(100);
    protected List<FlyBean> m_AllFlyBeans = new List<FlyBean>(100);
    /// <summary>
    /// Keyed by rect type, so only the latest message of each type is kept and drawn.
    /// </summary>
    private Dictionary<byte,GameMessages.RpcDebugGizmosRect> m_DebugGizmosRects = new Dictionary<byte, GameMessages.RpcDebugGizmosRect>();
    protected GameMessages.SlitherPlayerInfo m_PlayerInfo;
    /// <summary>
    /// Set after the first birth/death batch handled once PlayerID is non-zero, so the
    /// missing-player check runs only once.
    /// </summary>
    protected bool m_FirstSynced = false;

	public static InGameScene Inst;
	public bool IsGameOver { get { return m_GameOver; } set { m_GameOver = value; } }
	public GameMessages.SlitherPlayerInfo PlayerInfo { get { return m_PlayerInfo; } }
    public List<Slither> Slithers { get { return m_AllSlithers; } }
    public abstract void SetSlitherNameInfo(Slither slither, uint id);

    public abstract void SendSlitherCmd(Vector2 turnDir, bool accelarating);

    public abstract uint PlayerID { get; }
    public abstract float Radius { get; }
    public abstract float TimeLeft { get; }
    public abstract Vector2 Center { get; }

    private GameMessages.RpcDebugGizmosSphere m_DebugGizmosSphere;

    protected void Awake()
    {
        // Inst is set before anything else so that other components can reach the scene during
        // their own setup.
        Inst = this;

        var beanManger = Instantiate(m_BeanManager.gameObject);
        beanManger.transform.SetParent(transform, false);

        // Routes the game-end event to InvokeGameOver, which raises the flag that stops camera
        // following and bean extrapolation.
        OnGameEnd.AddListener(InvokeGameOver);

        base.Awake();
    }

    protected void LateUpdate()
    {
		if(PlayerController.Inst != null && !IsGameOver)
        {
            var playerBody = PlayerController.Inst.SlitherBody;
			m_Camera.transform.position = playerBody.m_Head.position;
			var orthoSizeTarget = m_WidthToView.Evaluate(playerBody.Width);
            orthoSizeTarget *= m_ExtraViewSize;

            // Orthographic size is half the visible height. In portrait it is divided by
            // width/height, e.g. 720x1280 gives 0.5625 and a target of 10 becomes about 17.8, so
            // the visible width is twice the target in either orientation.
            if (Screen.width > Screen.height)
            {
                SetOrthoSize(m_CamaraViewFactor * orthoSizeTarget);
            }
            else
            {
                var ratio = (float)Screen.width / Screen.height;
                SetOrthoSize(m_CamaraViewFactor * orthoSizeTarget / ratio);
            }
		}
	}

    /// <summary>
    /// Turns a full list of in-view ids into a diff: ids with no local slither get type 1 and local
    /// slithers missing from the list get type 2, then the result goes through the birth/death
    /// handler. The check is linear in each list for every entry.
    /// </summary>
    public override void OnSlitherInViewSync(GameMessages.RpcSlitherInViewSync msg)
    {
        var birthDeath = new GameMessages.RpcSlitherBirthDeathSync();
        var slithersBirthDeath = new List<GameMessages.SlitherBirthDeathInfo>();
        for (int i = 0; i < msg.ids.Length; i++)
        {
            var slither = FindSlither(msg.ids[i]);

            if(slither == null)
            {
                var bdInfo = new GameMessages.SlitherBirthDeathInfo();
                bdInfo.id = msg.ids[i];
                bdInfo.type = 1;
                slithersBirthDeath.Add(bdInfo);
            }
        }

        for (int i = 0; i < m_AllSlithers.Count; i++)
        {
            var slither = m_AllSlithers[i];
            if(slither == null)
            {
                continue;
            }

            bool found = false;
            for (int j = 0; j < msg.ids.Length; j++)
            {
                if(slither.ID == msg.ids[j])
                {
                    found = true;
                    break;
                }
            }

            if(!found)
            {
                var bdInfo = new GameMessages.SlitherBirthDeathInfo();
                bdInfo.id = slither.ID;
                bdInfo.type = 2;
                slithersBirthDeath.Add(bdInfo);
            }
        }

        birthDeath.slithers = slithersBirthDeath.ToArray();

        OnSlitherBirthDeathSync(birthDeath);
    }

    public override void OnSlitherBirthDeathSync(GameMessages.RpcSlitherBirthDeathSync msg)
    {
        // Records whether the player's own id appeared anywhere in this batch.
        bool firstSyncedPlayerBirthDeath = false;
        for (int i = 0; i < msg.slithers.Length; i++)
        {
            var sb = msg.slithers[i];
            var toSyncSlither = FindSlither(sb.id);
            var isPlayer = sb.id == PlayerID;
            if (isPlayer)
            {
                firstSyncedPlayerBirthDeath = true;
            }

            if (sb.Type == GameMessages.SlitherBirthDeath.EnterView)
            {
                if (toSyncSlither == null)
                {
                    // The player gets the player prefab and the top sorting order, and other
                    // slithers get the other prefab and the next counter value.
                    toSyncSlither = Instantiate(isPlayer ? m_PlayerPrefab.gameObject : m_OtherPrefab.gameObject).GetComponent<Slither>();
                    toSyncSlither.transform.SetParent(m_SlitherContainer, false);
                    toSyncSlither.Body.SortingOrder = isPlayer ? 10000 : ++m_SortingOrderCounter;
                    
                    SetSlitherNameInfo(toSyncSlither,sb.id);

                    m_AllSlithers.Add(toSyncSlither);
                }

                toSyncSlither.Sync(sb.id);
            }
            else if (sb.Type == GameMessages.SlitherBirthDeath.ExitView)
            {
                if (toSyncSlither != null) 
                {
                    // A visible slither plays its death and is destroyed after its delay, while an
                    // invisible one is destroyed at once. In both cases it leaves the list right
                    // away so later lookups no longer find it.
                    if (toSyncSlither.Body.Visible)
                    {
                        Destroy(toSyncSlither.gameObject, toSyncSlither.Body.m_DieDestroyDelay);
                        toSyncSlither.Body.Die();
                    }
                    else
                    {
                        Destroy(toSyncSlither.gameObject);
                    }

                    m_AllSlithers.Remove(toSyncSlither);
                }
            }
        }

        // On the first batch after the player id is known, a batch that lacks the player raises
        // OnPlayerDead.
        if (PlayerID != 0 && !m_FirstSynced)
        {
            if (!firstSyncedPlayerBirthDeath)
            {
                if (PlayerController.OnPlayerDead != null)
                {
                    PlayerController.OnPlayerDead();
                }
            }
            m_FirstSynced = true;
        }
    }

    public override void OnSlitherHeadSync(GameMessages.RpcSlitherHeadSync msg)
    {
        for (int i = 0; i < msg.slithers.Length; i++)
        {
            var si = msg.slithers[i];
            var slither = FindSlither(si.id);

            if(slither != null)
            {
                slither.Sync(si);
            }
        }
    }

    public override void OnPlayerInfoSync(GameMessages.RpcPlayerInfoSync msg)
    {
        m_PlayerInfo = msg.playerInfo;
        if(PlayerController.Inst != null)
        {
            PlayerController.Inst.Slither.Sync(m_PlayerInfo);
        }
    }

    public override void OnSlitherBodySync(GameMessages.RpcSlitherBodySync msg)
    {
        for (int i = 0; i < msg.slithers.Length; i++)
        {
            var sb = msg.slithers[i];
            var slither = FindSlither(sb.id);

            if (slither != null)
            {
                slither.Sync(sb.points);
            }
        }
    }

    public override void OnFlyBeansSync(GameMessages.RpcFlyBeansSync msg)
    {
        // The index advances only when nothing was removed. Null or inactive entries, which are
        // beans already back in the pool, are pruned. Beans absent from this message start fading
        // with no eater.
        for (int i = 0; i < m_AllFlyBeans.Count;)
		{
			if( m_AllFlyBeans[i] == null || !m_AllFlyBeans[i].gameObject.activeSelf)
			{
				m_AllFlyBeans.RemoveAt(i);
				continue;
			}

			var id = m_AllFlyBeans[i].ID;

			if(!ContainesFlyBeanID(msg.flybeans,id))
            {
                m_AllFlyBeans[i].MarkDevoured();
			}

            ++i;
        }

        for (int i = 0; i < msg.flybeans.Length; i++)
        {
            var affo = msg.flybeans[i];

            var newFlybean = FindFlyBean(affo.id);

            if(newFlybean == null)
            {
				FlyBeanConfigInfo typeInfo = LocalResources.FlyBeanTypeConfigTable.Find(affo.type);
				// Bomb types are skipped here and only spawned from the extra sync below.
				if(typeInfo == null || typeInfo.MessSkillType == MessSkillType.Bomb)
				{
					continue;
				}

				newFlybean = SpawnFlyBean(typeInfo , m_FlyBeanContainer);

                if (newFlybean == null)
                {
                    continue;
                }

                if (typeInfo.IsProps)
                {
                    Vector3 t_LocalScale = newFlybean.transform.localScale;
                    // Prop size comes from duration: 40 gives 2, anything below 20 gives 1, and 60
                    // or more gives 3.
                    float t_NormalScaleValue = Mathf.Clamp(affo.duration / 20f, 1f, 3f);
                    newFlybean.m_BaseScale = t_NormalScaleValue;
                }
                m_AllFlyBeans.Add(newFlybean);
            }

            newFlybean.Sync(affo);
        }
    }

    public override void OnFlyBeansExtraSync(GameMessages.RpcFlyBeansExtraSync msg)
    {
        for (int i = 0; i < msg.flybeans.Length; i++)
        {
            var affo = msg.flybeans[i];

            var newFlybean = FindFlyBean(affo.id);

            if(newFlybean == null)
            {
                FlyBeanConfigInfo typeInfo = LocalResources.FlyBeanTypeConfigTable.Find(affo.type);
                if (typeInfo == null)
                {
                    continue;
                }

                newFlybean = SpawnFlyBean(typeInfo, m_FlyBeanContainer);
                if (newFlybean == null)
                {
                    continue;
                }

                if (typeInfo.IsProps)
                {
                    Vector3 t_LocalScale = newFlybean.transform.localScale;
                    float t_NormalScaleValue = Mathf.Clamp(affo.duration / 20f, 1f, 3f);
                    newFlybean.m_BaseScale = t_NormalScaleValue;
                }
                if(typeInfo.MessSkillType == MessSkillType.Bomb)
                {
					// Passes whether the local player fired the bomb, the skill parameter, and the
					// duration divided by 100.
					newFlybean.GetComponent<InGameBomb>().SetBombInfo( (affo.fromID == Inst.PlayerID),typeInfo.MessSkillParam1,  affo.duration / 100f);
                }
                m_AllFlyBeans.Add(newFlybean);
            }

            newFlybean.Sync(affo);
        }
    }

	private FlyBean SpawnFlyBean(FlyBeanConfigInfo config , Transform container )
	{
		GameObject prefab = PrefabSource.Inst.FindPrefab(config.PrefabName);
		// During the activity, type 1 beans use the activity prefab name whenever one is set.
		if (SpringActivityUtility.IsDuringActivity() && config.TypeId == 1 && m_ActivityFlyBeanName != null)
		{
			prefab = PrefabSource.Inst.FindPrefab(m_ActivityFlyBeanName);
		}

		// A missing prefab makes the callers skip that bean for this message.
		if (prefab == null)
        {
			Debugger.LogError("Prefab source is missing for : " + config.PrefabName);
            return null;
        }

		return PoolSpawner.Spawn(prefab , container).GetComponent<FlyBean>();
	}

    public override void OnFlyBeanDevoured(GameMessages.RpcFlyBeanDevoured msg)
    {
        var flybean = FindFlyBean(msg.flyBeanID);
		FlyBeanConfigInfo typeInfo = LocalResources.FlyBeanTypeConfigTable.Find(msg.flyBeanType);

        if (flybean != null)
        {
            var slither = FindSlither(msg.slitherID);

			// Only bean and multiplier types get a "+duration" label, e.g. duration 5 shows "+5".
			if(typeInfo != null && (typeInfo.IsFlyBean || typeInfo.IsMultiplier))
			{
				flybean.SetFlybeanValue("+" + msg.duration.ToString());
			}
			
            // An unknown eater passes null, so the bean fades in place instead of flying to a
            // head.
            flybean.MarkDevoured(msg.slitherID, slither != null ? slither.Body : null);
        }
    }

    public override void OnBeanSpawned(GameMessages.RpcBeanSpawned msg)
    {
        for (int i = 0; i < msg.beans.Length; i++)
        {
            BeanManager.Inst.AddBean(msg.beans[i]);
        }
    }

    /// <summary>
    /// Plain beans are added first, then each width group adds its beans with the group's shared
    /// value.
    /// </summary>
    public override void OnBeanSpawned_2(GameMessages.RpcBeanSpawnedByWidth msg)
    {
        if (msg.beans.Length > 0)
        {
            for (int i = 0; i < msg.beans.Length; i++)
            {
                BeanManager.Inst.AddBean(msg.beans[i]);
            }
        }

        for (int i = 0; i < msg.beansByWidth.Length; i++)
        {
            var info = msg.beansByWidth[i];
            if (info.beans.Length <= 0)
            {
                continue;
            }

            for (int j = 0; j < info.beans.Length; j++)
            {
                BeanManager.Inst.AddBean(info.beans[j], info.value);
            }
        }
    }

    public override void OnBeanDevoured(GameMessages.RpcBeanDevoured msg)
    {
        for (int i = 0; i < msg.beanIDs.Length; i++)
        {
			Slither killedSlither = FindSlither(msg.slitherIDs[i]);
			// beanIDs and slitherIDs are read with the same index, so the two arrays have to be
			// parallel.
			BeanManager.Inst.DevoureBean(msg.beanIDs[i], killedSlither != null ? killedSlither.Body : null, msg.kill);
        }
    }

    public override void OnBeanDevoured_2(GameMessages.RpcBeanDevoured_2 msg)
    {
        for (int i = 0; i < msg.beans.Length; i++)
        {
            GameMessages.BeanDevouredInfo info = msg.beans[i];
            Slither killedSlither = FindSlither(info.slitherID);

            for (int j = 0; j < info.beanIDs.Length; j++)
            {
                // Every bean in a group goes to the same eater; an unknown slither passes null.
                BeanManager.Inst.DevoureBean(info.beanIDs[j], killedSlither != null ? killedSlither.Body : null, msg.kill);
            }
        }
    }

    public override void OnBeanFromSlitherSpawned(GameMessages.RpcBeanFromSlitherSpawned msg)
    {
        for(int i = 0; i < msg.beans.Length; i++)
        {
            BeanManager.Inst.UpdateBean(msg.beans[i]);
        }
    }

    public override void OnBeanRefresh(GameMessages.RpcBeanRefresh msg)
    {
        BeanManager.Inst.Refresh(msg.beans, null);
    }

    public override void OnBeanRefresh_2(GameMessages.RpcBeanRefreshByWidth msg)
    {
        BeanManager.Inst.Refresh(msg.beans,msg.beansByWidth);
    }

    public override void OnBeanFromSlitherRefresh(GameMessages.RpcBeanFromSlitherRefresh msg)
    {
        for (int i = 0; i < msg.beans.Length; i++)
        {
            BeanManager.Inst.UpdateBean(msg.beans[i]);
        }
    }

    public override void OnDebugGizmosSphere(GameMessages.RpcDebugGizmosSphere msg)
    {
        m_DebugGizmosSphere = msg;
    }

    public override void OnDebugGizmosRect(GameMessages.RpcDebugGizmosRect msg)
    {
        m_DebugGizmosRects[msg.rectType] = msg;
    }

    private float m_LastOrthoSizeTarget = 0;
    /// <summary>
    /// A new tween starts only when the target moves more than 0.01, so it isn't restarted every
    /// frame: from 10, a target of 10.005 is ignored but 10.02 starts a tween.
    /// </summary>
    private void SetOrthoSize(float size)
    {
        const float sizeAdjustTolerance = 0.01f;
        if (Mathf.Abs(size - m_LastOrthoSizeTarget) > sizeAdjustTolerance)
        {
            m_Camera.DOOrthoSize(size, m_CameraViewAnimDuration);
            m_LastOrthoSizeTarget = size;
        }
    }

    /// <summary>
    /// Linear scan that returns at the first match.
    /// </summary>
    public bool ContainesSlitherID(GameMessages.SlitherHeadInfo[] data,uint id)
    {
        for (int i = 0; i < data.Length; i++)
        {
            if(data[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    public bool ContainesFlyBeanID(GameMessages.FlyBeanInfo[] data,uint id)
	{
		for (int i = 0; i < data.Length; i++)
		{
			if(data[i].id == id)
			{
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// Matches the GameObject name, not the slither id.
    /// </summary>
    public Slither FindSlither(string name)
    {
        for (int i = 0; i < m_AllSlithers.Count; i++)
        {
            if(m_AllSlithers[i].name == name)
            {
                return m_AllSlithers[i];
            }
        }
        return null;
    }

    public Slither FindSlither(uint id)
    {
        for (int i = 0; i < m_AllSlithers.Count; i++)
        {
            if (m_AllSlithers[i].ID == id)
            {
                return m_AllSlithers[i];
            }
        }
        return null;
    }

	public FlyBean FindFlyBean(uint id)
	{
		for (int i = 0; i < m_AllFlyBeans.Count; i++)
		{
			if (m_AllFlyBeans[i].ID == id)
			{
				return m_AllFlyBeans[i];
			}
		}
		return null;
	}

    public virtual void BackToLobby()
    {
        // Offline play skips the player-data refresh and goes straight to loading.
        if (OfflineManager.Inst.IsOffline)
        {
            RefreshPlayerInfoComplete();
        }
        else
        {
            LocalPlayerDatabase.RefreshPlayerInfo(delegate ()
            {
                RefreshPlayerInfoComplete();
            }, null, true);
        }
    }

    private void RefreshPlayerInfoComplete()
    {
        // With tips, they are shown first and the asynchronous lobby load starts after their
        // duration through a by-name Invoke; without tips, the lobby loads synchronously.
        if (m_LoadingGameTips != null)
        {
            var loadingGameTips = Instantiate<LoadingGameTips>(m_LoadingGameTips);
            loadingGameTips.Show();
            Invoke("LoadLobbyAsyn", loadingGameTips.m_Duration);
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
        }
    }

    private void LoadLobbyAsyn()
    {
            EnterMainGame.Inst.StartLoadSceneAsync("Lobby");
	}

    protected virtual void InvokeGameOver()
    {
        m_GameOver = true;
    }

    private void OnDrawGizmos()
    {
        if (Application.isPlaying)
        {
            if (m_DebugGizmosSphere != null)
            {
                Gizmos.color = Color.cyan;
                for (int i = 0; i < m_DebugGizmosSphere.gizmos.Length; i++)
                {
                    var info = m_DebugGizmosSphere.gizmos[i];

                    Gizmos.DrawWireSphere(info.center, info.radius);
                }
            }

            if(m_DebugGizmosRects != null)
            {
                foreach (var pair in m_DebugGizmosRects)
                {
                    Gizmos.color = Color.magenta;
                    foreach (var info in pair.Value.gizmos)
                    {
                        var min = info.min;
                        var max = info.max;

                        // Each rect is drawn at the midpoint of min and max, with their span as
                        // its size and a depth of 1.
                        Gizmos.DrawWireCube(new Vector3(min.x + (max.x - min.x) / 2f, min.y + (max.y - min.y) / 2f, 0),
                            new Vector3(max.x - min.x, max.y - min.y, 1));
                    }
                }
            }
        }
    }
}
