/*
 * Runs the guide game's end screen as a small state machine. Start fades the background music,
 * plays a sound and shows the player's rank in the ShowComplete state. Each continue click
 * advances the state: to a reward popup when GameRuntimeMP.GuideRewards is set, and then to End,
 * which raises OnEnd. Every phase hides the continue button for m_MinShowDelay seconds before it
 * can be pressed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InGameOverGuideUI : MonoBehaviour
{
	public CommonRewardPopupUI m_RewardPopup;

	public Button m_ContinueButton;

	public AudioItem m_Sound;

	public UnityEvent OnEnd;

	public float m_MinShowDelay = 1f;

	public UIRankText m_RankTextFirst8;

	public UIRankText m_RankText;

	public RectTransform m_Shadow;

	public GameObject m_Light;

	public GameObject m_Bg;

	/// <summary>
	/// Fetched from the top-eight rank text's UIStateItem in Start, so SetInfo must run after that
	/// lookup.
	/// </summary>
	private UIStateItem m_RankEffect;

	private InGameOverGuideUI.State m_State;

	private void Start()
	{
		this.m_RankEffect = this.m_RankTextFirst8.GetComponent<UIStateItem>();
		InGameUI.Inst.FadeBGM(true, 0f);
		SoundManager.PlayOnce(this.m_Sound);
		this.m_State = InGameOverGuideUI.State.ShowComplete;
		this.ShowGuideComplete();
	}

	private void EnableButton()
	{
		this.m_ContinueButton.gameObject.SetActive(true);
	}

	private void EnableButtonLater()
	{
		this.m_ContinueButton.gameObject.SetActive(false);
		base.Invoke("EnableButton", this.m_MinShowDelay);
	}

	private void ShowGuideComplete()
	{
		this.SetInfo();
		this.EnableButtonLater();
	}

	private void ShowReward()
	{
		this.EnableButtonLater();
		this.InitializeRewardItems();
	}

	private void InitializeRewardItems()
	{
		if (GameRuntimeMP.GuideRewards != null)
		{
			GameMessages.ExchangeRewardInfo[] rewards = GameRuntimeMP.GuideRewards.rewards;
			int num = rewards.Length;
			// The popup's close callback is OnContinueClicked, so dismissing the popup moves the
			// state from ShowReward to End.
			CommonRewardPopupUI commonRewardPopupUI = CommonRewardPopupUI.Show(this.m_RewardPopup, new Delegates.VoidCallback(this.OnContinueClicked));
			for (int i = 0; i < num; i++)
			{
				DropItem dropItem = LocalResources.DropItemTable.Get((int)rewards[i].itemID);
				commonRewardPopupUI.AddItem(dropItem, (int)rewards[i].itemCount, 0, 0, null, null);
			}
		}
	}

	private void ShowEnd()
	{
		this.m_State = InGameOverGuideUI.State.End;
		this.OnEnd.Invoke();
	}

	private bool TryShowReward()
	{
		if (GameRuntimeMP.GuideRewards != null)
		{
			this.m_State = InGameOverGuideUI.State.ShowReward;
			this.ShowReward();
			return true;
		}
		return false;
	}

	public void OnContinueClicked()
	{
		// Clicks in the End state match no case and are ignored.
		switch (this.m_State)
		{
		case InGameOverGuideUI.State.ShowComplete:
			if (!this.TryShowReward())
			{
				this.ShowEnd();
			}
			break;
		case InGameOverGuideUI.State.ShowReward:
			this.ShowEnd();
			break;
		}
	}

	private void SetInfo()
	{
		int rank = PlayerController.Inst.Slither.Rank;
		// Ranks 1 to 8 use the decorated text and background. For example, rank 5 shows the
		// decorated text and rank 12 shows the plain one.
		bool flag = rank <= 8;
		this.m_Bg.SetActive(flag);
		this.m_RankTextFirst8.gameObject.SetActive(flag);
		this.m_RankText.gameObject.SetActive(!flag);
		this.m_RankTextFirst8.text = rank.ToString();
		this.m_RankText.text = rank.ToString();
		// Single-digit ranks get the narrower, centred shadow. Ranks with two or more digits get a
		// 349-wide shadow shifted 12 units to the right.
		if (rank < 10)
		{
			this.m_Shadow.sizeDelta = new Vector2(258f, this.m_Shadow.sizeDelta.y);
			this.m_Shadow.localPosition = new Vector3(0f, this.m_Shadow.localPosition.y, 0f);
		}
		else
		{
			this.m_Shadow.sizeDelta = new Vector2(349f, this.m_Shadow.sizeDelta.y);
			this.m_Shadow.localPosition = new Vector3(12f, this.m_Shadow.localPosition.y, 0f);
		}
		// Effect state 0 is first place, 1 is second and third, and 2 is fourth to eighth. Any
		// other rank gets state 3 with the light turned off.
		switch (rank)
		{
		case 1:
			this.m_RankEffect.State = 0;
			this.m_Light.gameObject.SetActive(true);
			break;
		case 2:
		case 3:
			this.m_RankEffect.State = 1;
			this.m_Light.gameObject.SetActive(true);
			break;
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
			this.m_RankEffect.State = 2;
			this.m_Light.gameObject.SetActive(true);
			break;
		default:
			this.m_RankEffect.State = 3;
			this.m_Light.gameObject.SetActive(false);
			break;
		}
	}

	private enum State
	{
		ShowComplete,
		ShowReward,
		End
	}
}
