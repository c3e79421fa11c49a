/*
 * Animates a snake preview for a wardrobe screen and keeps its UI parts in step with it. It builds
 * a swinging column of points and pushes them to the SlitherBody on the same object. In LateUpdate
 * it moves the state label, shadow and badges after the body's head and opacity. SetSkinID is the
 * main entry: it swaps the skin, rebuilds the body for the given time, caches that skin's store
 * record and refreshes the expiry display, which LateUpdate then repeats about once a second.
 * Button handlers call the callbacks stored by the SetXxxBtnStatu methods.
 */
using UnityEngine;
using Delegates;

public class SlitherPreview : MonoBehaviour
{
	public bool m_Upward;
	public Vector2 m_StateOffset;
	public float m_Width = 0.3f;
	public float m_SwingPeriod = 1f;
	public AnimationCurve m_SwingMagnitude;
	public float m_CurveFrequency = 1f;
	/// <summary>
	/// Read once in Awake to size m_BodyPoints, so UpdateBody expects the array length and this
	/// count to match.
	/// </summary>
	public int m_PointCount = 10;
	public SpriteRenderer m_Shadow;
	public float m_ShadowHeight = 1f;
	public UnityEngine.UI.Image m_NewIcon;
	public UnityEngine.UI.Image m_PromptRedPoint;
	public UnityEngine.UI.Image m_CanComposeIcon;
	public float m_NewIconWidth = 1f;
	public float m_NewIconHeigth = 1f;
	public float m_PromptRedPointWidth = -1f;
	public float m_PromptRedPointHeigth = 1f;
	public UIStateItem m_State;
	public UnityEngine.UI.Text m_PieceProgressText;
	public UnityEngine.UI.Image m_PieceProgressBar;
	public UnityEngine.GameObject m_BarFX_1;
	public UIStateItem m_ComposeButtonState;
	public GameObject m_ComposeButton;
	public GameObject m_UniversalComposeButton;
	public GameObject m_ComposeButton_Using;
	public GameObject m_UniversalComposeButton_Using;
	public GameObject m_ExpiredTime;
	public GameObject m_UseBtn;
	public GameObject m_DetailBtn;
	public UnityEngine.UI.Text m_ProbationTxt;
	public UnityEngine.UI.Text m_OwnedProbationTxt;
	public GameObject m_UsingSkinEff;
	public GameObject m_UsingOrnamentEff;
	public GameObject m_UsingPendantEff;
	public UnityEngine.UI.Image m_ItemIcon;
	public UnityEngine.GameObject m_BuyBtn;
	public UnityEngine.UI.Text m_BuyText;
	public UIStateImage m_BuyType;

	public GameObject m_Finger_Use;
	public GameObject m_Finger_Compose_01;
	public GameObject m_Finger_Compose_02;
	public GameObject m_Finger_Compose_03;


	private VoidCallback m_OnCompose;
	private VoidCallback m_OnUse;
	private VoidCallback m_OnBuy;
	private VoidCallback m_OnDetail;
	private GameMessages.SkinStoreItemInfo m_SkinStoreItemInfo;

	/// <summary>
	/// A value of -1 means no frame has been built yet, so the first UpdateBody or SetSkinID call
	/// with any non-negative time builds the points.
	/// </summary>
	private float m_LastAnimatingTime = -1;
	private SlitherBody m_Body;
	private Vector2[] m_BodyPoints;
	/// <summary>
	/// These start at -1 so the first SetSkinPieceProgress call always passes its unchanged check.
	/// </summary>
	private float lastOwned = -1;
	private float lastTotal = -1;
	/// <summary>
	/// Real time of the last expiry refresh, used by LateUpdate to limit refreshes to about one per
	/// second.
	/// </summary>
	private float m_LastExpireUpdateTime = 0;

	private CanvasGroup m_Alpha;

	private void Awake()
	{
		m_Body = this.GetComponent<SlitherBody>();
		m_Body.DoNotCull = true;
		m_BodyPoints = new Vector2[m_PointCount];

		m_Alpha = this.GetComponent<CanvasGroup>();

		// These are static events, so the handlers are removed again in OnDestroy to stop a
		// destroyed preview from still being called.
		WardrobeUI.OnUsingSkin += OnUseSuccess;
		WardrobeUI.OnUsingOrnament += OnUseOrnamentSuccess;
		WardrobeUI.OnUsingPendant += OnUsePendantSuccess;
	}

	private void OnDestroy()
	{
		WardrobeUI.OnUsingSkin -= OnUseSuccess;
		WardrobeUI.OnUsingOrnament -= OnUseOrnamentSuccess;
		WardrobeUI.OnUsingPendant -= OnUsePendantSuccess;
	}

	void LateUpdate()
	{
		if(m_Alpha != null)
		{
			// The CanvasGroup alpha follows the body opacity, so UI children fade together with
			// the snake.
			m_Alpha.alpha = m_Body.m_Opacity;
		}

		if (m_State != null)
		{
			// X and z follow the head, but y comes straight from the offset, so the label slides
			// sideways at a fixed height.
			m_State.transform.position = new Vector3(m_Body.m_Head.position.x + m_StateOffset.x, m_StateOffset.y, m_Body.m_Head.position.z);
			MathUtility.SetOpacity(m_State.ActiveSpriteRenderer, m_Body.m_Opacity);
		}
		if (m_Shadow != null)
		{
			m_Shadow.transform.position = new Vector3(m_Body.m_Head.position.x, m_ShadowHeight, m_Body.m_Head.position.z);
			MathUtility.SetOpacity(m_Shadow, m_Body.m_Opacity);
		}
		if (m_NewIcon != null && m_NewIcon.gameObject.activeSelf)
		{
			m_NewIcon.transform.position = new Vector3(m_Body.m_Head.position.x + m_NewIconWidth, m_NewIconHeigth, m_Body.m_Head.position.z);
		}
		if (m_PromptRedPoint != null && m_PromptRedPoint.gameObject.activeSelf)
		{
			m_PromptRedPoint.transform.position = new Vector3(m_Body.m_Head.position.x + m_PromptRedPointWidth, m_PromptRedPointHeigth, m_Body.m_Head.position.z);
		}
		if (m_CanComposeIcon != null && m_CanComposeIcon.gameObject.activeSelf)
		{
			m_CanComposeIcon.transform.position = new Vector3(m_Body.m_Head.position.x + m_NewIconWidth, m_NewIconHeigth, m_Body.m_Head.position.z);
		}

		// Uses realtimeSinceStartup, so the countdown keeps refreshing even when the game's time
		// scale is zero.
		if (m_SkinStoreItemInfo != null && Time.realtimeSinceStartup - m_LastExpireUpdateTime > 1)
		{
			UpdateExpiredTime();
		}
	}

	public void UpdateBody(float time)
	{
		// Calling again with the same time skips the rebuild.
		if (time != m_LastAnimatingTime)
		{
			float length = 0;
			for (int i = 0; i < m_PointCount; i++)
			{
				Vector2 position;
				position = new Vector2();
				// With m_Upward the index runs backwards, so point 0 sits highest: with 10 points
				// and width 0.3 it lands at y = 2.7 instead of 0.
				int index = (m_Upward ? m_PointCount - i - 1 : i);
				float d = index * m_Width;
				float t = (float)i / (float)m_PointCount;
				// The phase is d times the curve frequency plus time times m_SwingPeriod full
				// turns (6.28 is about 2π). The amplitude is the curve sampled at t, times the
				// width. For example, point 9 of 10 samples the curve at t = 0.9.
				position.x = Mathf.Sin(d * m_CurveFrequency + time * m_SwingPeriod * 6.28f) * m_SwingMagnitude.Evaluate(t) * m_Width;
				position.y = d;
				m_BodyPoints[i] = position;
				// Adds up the polyline length between neighbouring points; SetHead receives this
				// as the body length.
				if (i > 0) length += Vector2.Distance(position, m_BodyPoints[i - 1]);
			}
			if (m_Body != null)
			{
				// Point 0 is handed over as the head position.
				m_Body.SetHead(m_BodyPoints[0], Vector2.zero, length, m_Width);
				m_Body.SetBody(m_BodyPoints);
			}

			if (m_Body.HangInstance != null)
			{
				m_Body.HangInstance.Simulation.PreviewTime = time;
			}
				
			m_LastAnimatingTime = time;
		}
	}

	/// <summary>
	/// skinID表示当前蛇的皮肤ID
	/// </summary>
	public void SetSkinID(int skinID, float animatingTime, int tailPipeID = 0, int wingsID = 0)
	{
		if (m_Body == null) return;
		bool redraw = false;
		// Tail pipe and wings IDs are applied only together with a skin change.
		if (m_Body.SkinID != skinID)
		{
			m_Body.SetSkinID(skinID);
			m_Body.SetTailPipeID(tailPipeID);
			m_Body.SetWingsID(wingsID);
			m_Body.SetBody(m_BodyPoints);
			m_Body.SortingOrder = 10000;
			redraw = true;
		}
		if (animatingTime != m_LastAnimatingTime)
		{
			UpdateBody(animatingTime);
			redraw = true;
		}
		// The mesh is rebuilt once, even when both the skin and the time changed.
		if (redraw) m_Body.ForceUpdateMesh();

		// The store record is looked up again only when the skin differs from the cached one. The
		// lookup always asks for the BuyForeverSec entry.
		if (m_SkinStoreItemInfo == null || m_SkinStoreItemInfo.skinID != skinID)
		{
			m_SkinStoreItemInfo = LocalPlayerDatabase.FindSkinStoreItemInfo(skinID, StoreData.BuyForeverSec);
		}

		if (m_ItemIcon != null)
		{
			// The icon comes from the skin-piece drop item for this skin; if none is found, the
			// previous sprite stays.
			DropItem info = LocalPlayerDatabase.FindDropItemFromTypeId(skinID, DropItemType.SkinPiece);
			if (info != null)
			{
				m_ItemIcon.sprite = SpriteSource.Inst.FindSprite(info.Icon);
			}
		}

		UpdateExpiredTime();

	}

	public void SetOpacity(float opacity)
	{
		m_Body.m_Opacity = opacity;
		// Opacity at or below 0.01 deactivates the object, so 0.005 hides it. The mesh is forced
		// to rebuild only when the active state flips.
		bool active = (opacity > 0.01f);
		if (gameObject.activeSelf != active)
		{
			gameObject.SetActive(active);
			m_Body.ForceUpdateMesh();
		}

	}

	public SlitherBody SlitherBody
	{
		get
		{
			return m_Body;
		}
	}

	public void SetNewIconStatus(bool isShow)
	{
		if (m_NewIcon != null)
		{
			m_NewIcon.gameObject.SetActive(isShow);
		}
	}

	public void Setm_CanComposeIconStatus(bool isShow)
	{
		if (m_CanComposeIcon != null)
		{
			m_CanComposeIcon.gameObject.SetActive(isShow);
		}
	}

	public void SetPromptRedPointStatus(bool isShow)
	{
		m_PromptRedPoint.gameObject.SetActive(false);
	}

	public void SetSkinPieceProgress(int owned, int total)
	{
		// Returns early when neither value changed since the last call.
		if (lastOwned == owned && lastTotal == total) return;
		lastOwned = owned;
		lastTotal = total;
		// With owned 3 and total 5 the fill is 0.6 and the text reads "3/5". When owned reaches
		// total, the text switches to the synthesis label and the bar effect turns on.
		m_PieceProgressBar.fillAmount = (float)owned / total;
		if (owned < total)
		{
			m_PieceProgressText.text = string.Format("{0}/{1}", owned, total);
			m_BarFX_1.SetActive(false);
		}
		else
		{
			m_PieceProgressText.text = Localization.CanSynthesis;
			m_BarFX_1.SetActive(true);
		}
	}
	public void OnCompose()
	{
		// While offline, a login confirm prompt is shown and the stored callback is not invoked.
		if (OfflineManager.Inst.IsOffline)
		{
			//离线模式下点击复合
			ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin, null, null, null, null);
			return;
		}
		if (m_OnCompose != null) m_OnCompose();
	}

	public void OnBuyCoinSkin()
	{
		// Same offline check as OnCompose.
		if (OfflineManager.Inst.IsOffline)
		{
			//离线模式下点购买
			ConfirmCtrl.Inst.ShowConfirmUI(GameMessages.ConfirmType.OffLineLogin, null, null, null, null);
			return;
		}
		if (m_OnBuy != null) m_OnBuy();
	}

	public void OnUse()
	{
		if (m_OnUse != null) m_OnUse();
	}

	public void OnClickDetailBtn()
	{
		if (m_OnDetail != null) m_OnDetail();
	}

	public void OnUseSuccess()
	{
		// An effect is spawned only when this preview's cached skin is the current wardrobe skin.
		// The instance is parented with false, so it keeps its local transform values relative to
		// this object.
		if (m_UsingSkinEff != null&&m_SkinStoreItemInfo!=null && m_SkinStoreItemInfo.skinID == WardrobeSkinButtons.m_CurrSkinID)
		{
			GameObject eff = GameObject.Instantiate(m_UsingSkinEff);
			eff.transform.SetParent(this.transform, false);
		}
	}
	public void OnUseOrnamentSuccess()
	{
		if (m_UsingOrnamentEff != null && m_SkinStoreItemInfo != null && m_SkinStoreItemInfo.skinID == WardrobeSkinButtons.m_CurrSkinID)
		{
			GameObject eff = GameObject.Instantiate(m_UsingOrnamentEff);
			eff.transform.SetParent(this.transform, false);
		}
	}
	public void OnUsePendantSuccess()
	{
		if (m_UsingPendantEff != null && m_SkinStoreItemInfo != null && m_SkinStoreItemInfo.skinID == WardrobeSkinButtons.m_CurrSkinID)
		{
			GameObject eff = GameObject.Instantiate(m_UsingPendantEff);
			eff.transform.SetParent(this.transform, false);
		}
	}

	/// <summary>
	/// Status 3 shows the normal compose buttons and status 2 shows the universal ones. Both are
	/// hidden once the skin is owned forever.
	/// </summary>
	public void SetComposeBtnStatu(int status, VoidCallback onCompose)
	{
		m_OnCompose = onCompose;
		m_ComposeButtonState.State = status;

		if(m_ComposeButton != null)
		{
			m_ComposeButton.SetActive(status == 3 && !LocalPlayerDatabase.HasForeverOfSkin(m_Body.SkinID));
		}

		if (m_ComposeButton_Using != null)
		{
			m_ComposeButton_Using.SetActive(status == 3 && !LocalPlayerDatabase.HasForeverOfSkin(m_Body.SkinID));
		}

		if(m_UniversalComposeButton != null)
		{
			m_UniversalComposeButton.SetActive(status == 2 && !LocalPlayerDatabase.HasForeverOfSkin(m_Body.SkinID));
		}

		if (m_UniversalComposeButton_Using != null)
		{
			m_UniversalComposeButton_Using.SetActive(status == 2 && !LocalPlayerDatabase.HasForeverOfSkin(m_Body.SkinID));
		}
	}

	public void SetUseBtnStatu(bool isShow, VoidCallback onUse)
	{
		m_OnUse = onUse;
		m_UseBtn.SetActive(isShow);
	}

	public void SetBuyBtnStatu(bool isShow, int type, string buyStr, VoidCallback onBuy)
	{
		m_OnBuy = onBuy;
		// The callback is stored even when no buy button is assigned.
		if(m_BuyBtn != null)
		{
			m_BuyBtn.SetActive(isShow);
			m_BuyText.text = buyStr;
			m_BuyType.State = type;
		}
	}

	public void SetDetailBtnStatu(bool isShow, VoidCallback onDetail)
	{
		m_OnDetail = onDetail;
		if(m_DetailBtn != null)
 		{
			m_DetailBtn.SetActive(isShow);
		}
	}
	/// <summary>
	/// 更新皮肤过期时间
	/// </summary>
	private void UpdateExpiredTime()
	{
		// A positive remaining-use count takes priority over the time-left display.
		int remainingTimes = GetRemainingTimes();
		if(remainingTimes > 0)
		{
			if(m_ExpiredTime != null)
			{
				m_ExpiredTime.SetActive(true);
				UnityEngine.UI.Text txt = m_ExpiredTime.GetComponent<UnityEngine.UI.Text>();
				if(txt == null)
				{
					txt = m_ExpiredTime.GetComponentInChildren<UnityEngine.UI.Text>();
				}
			}
		}
		else
		{
			// Otherwise the time left goes to a UITimeText on the object or one of its children. A
			// value of zero or less hides the display.
			int left = GetExpiredTimeLeft();
			if(m_ExpiredTime != null)
			{
				if (left > 0)
				{
					m_ExpiredTime.SetActive(true);
					UITimeText text = m_ExpiredTime.GetComponent<UITimeText>();
					if (text == null)
					{
						text = m_ExpiredTime.GetComponentInChildren<UITimeText>();
					}
					if (text != null)
					{
						text.SetTime(left);
					}
				}
				else
				{
					m_ExpiredTime.SetActive(false);
				}
			}
		}
		
		// The timestamp is reset on every call, including calls from SetSkinID, which restarts the
		// one-second throttle.
		m_LastExpireUpdateTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// 获取过期时间
	/// </summary>
	private int GetExpiredTimeLeft()
	{
		// Returns 0 when no store record is cached, the skin isn't owned, or no owned entry
		// matches the skin ID.
		if (m_SkinStoreItemInfo != null && LocalPlayerDatabase.IsSkinOwned(m_SkinStoreItemInfo.skinID))
		{
			GameMessages.SkinInfo[] infos = LocalPlayerDatabase.PlayerInfo.skinsOwned;
			for (int i = 0; i < infos.Length; ++i)
			{
				if (infos[i].skinID == m_SkinStoreItemInfo.skinID)
				{
					return infos[i].expiredTimeLeft;
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// Uses the same search as GetExpiredTimeLeft, but returns the remaining use count; the result
	/// is 0 in the same cases.
	/// </summary>
	private int GetRemainingTimes()
	{
		if (m_SkinStoreItemInfo != null && LocalPlayerDatabase.IsSkinOwned(m_SkinStoreItemInfo.skinID))
		{
			GameMessages.SkinInfo[] infos = LocalPlayerDatabase.PlayerInfo.skinsOwned;
			for (int i = 0; i < infos.Length; ++i)
			{
				if (infos[i].skinID == m_SkinStoreItemInfo.skinID)
				{
					return infos[i].remainingTimes;
				}
			}
		}

		return 0;
	}
}
