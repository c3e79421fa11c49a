/*
 * Drives an on-screen accelerate button that forwards accelerate on/off requests to
 * PlayerController.Inst. On desktop, the right mouse button or Space can also be held to
 * accelerate. When GameSettings.Inst.AccelarateEnable is set, a press latches acceleration on
 * until the next press; otherwise acceleration lasts only while the button is held. The button's
 * horizontal position follows the hand setting, ForbidAccelarating can lock it out, and a player
 * respawn clears the latch.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InGameAccelarateButton : Selectable
{
	public float m_XOffset;
	public GameObject m_NormalImage;
	public GameObject m_ForbidImage;

	/// <summary>
	/// Latched state: while it is true, releasing the pointer does not stop acceleration, and
	/// Update shows the pressed sprite.
	/// </summary>
	private bool m_AccelaratingOpened = false;
	private bool m_AccelarateForbidden = false;
	private Sprite m_NormalSprite;

	// 单例
	public static InGameAccelarateButton Inst;

	protected override void Awake ()
	{
		Inst = this;
		if (GameSettings.Inst != null) {
			// UpdateSetting reruns whenever the hand setting changes, so the button moves without
			// a reload.
			GameSettings.Inst.OnHandStatusChanged += this.UpdateSetting;
		}
		base.Awake ();
	}
	
	protected override void Start ()
    {
		UpdateSetting ();
		base.Start ();
		// Captured after base.Start so that Update can restore whatever sprite was showing before
		// it swapped in the pressed one.
		m_NormalSprite = image.sprite;
		m_ForbidImage.SetActive (false);

		//置玩家游戏信息变化事件
		PlayerController.OnPlayerRespawn += OnPlayerRespawn;
	}

	protected override void OnDestroy ()
    {
		//移除玩家游戏信息变化事件
		PlayerController.OnPlayerRespawn -= OnPlayerRespawn;
		if (GameSettings.Inst != null) {
			GameSettings.Inst.OnHandStatusChanged -= this.UpdateSetting;
		}
		base.OnDestroy ();
	}

	void UpdateSetting () {
		if ( !Application.isPlaying ) {
			return;
		}

		var rt = GetComponent<RectTransform> ();
		var pos = rt.anchoredPosition;
		if (GameSettings.Inst != null && GameSettings.Inst.HandStatus) {
			// Example: with a parent width of 1280 and an m_XOffset of 150, x is -1130 with the
			// hand setting on and -150 with it off.
			pos.x = -rt.parent.GetComponent<RectTransform> ().rect.width + m_XOffset;
		} else {
			pos.x = -m_XOffset;
		}
		rt.anchoredPosition = pos;
	}

	public override void OnPointerUp (PointerEventData eventData)
	{
		// Acceleration keeps running after release only when auto accelerate is enabled and the
		// press just latched it on.
		if (GameSettings.Inst.AccelarateEnable == false || m_AccelaratingOpened == false) {
			SetAccelarating (false);
		}
		base.OnPointerUp (eventData);
	}

	public override void OnPointerDown (PointerEventData eventData)
	{
		if (m_AccelarateForbidden == false) { // 能加速
			// 计算打死加速状态
			if (GameSettings.Inst.AccelarateEnable == true) {
				// Each press flips the latch, so a second press unlatches it and the following
				// release stops acceleration.
				m_AccelaratingOpened = !m_AccelaratingOpened;
			} else {
				if (m_AccelaratingOpened) {
					m_AccelaratingOpened = false;
				}
			}

			SetAccelarating (true);
		}
		base.OnPointerDown (eventData);
	}

	// 玩家游戏信息变化事件
	void OnPlayerRespawn ()
    {
		m_AccelaratingOpened = false;
	}

	void SetAccelarating (bool accelarate)
    {
		if (PlayerController.Inst != null) {
			PlayerController.Inst.SetAccelarating (accelarate);
		}
	}

	public void ForbidAccelarating (bool forbid)
    {
		m_AccelarateForbidden = forbid;
		if (forbid) { // 不能加速
			SetAccelarating (false);
			interactable = false;
			m_ForbidImage.SetActive (true);
			m_AccelaratingOpened = false;
		} else {
			interactable = true;
			m_ForbidImage.SetActive (false);
		}
	}

	void Update ()
    {
		if (!Application.isMobilePlatform) {
			if (Input.GetMouseButtonDown (1)) {
				SetAccelarating (true);
			} else if (Input.GetKeyDown(KeyCode.Space)) {
                SetAccelarating(true);
            }
			if (Input.GetMouseButtonUp (1)) {
				SetAccelarating (false);
			} else if (Input.GetKeyUp(KeyCode.Space)) {
                SetAccelarating(false);
            }
		}
		if (m_AccelaratingOpened) {
			if (image.sprite != spriteState.pressedSprite) {
				m_NormalSprite = image.sprite;
				image.sprite = spriteState.pressedSprite;
			}
		} else {
			if (image.sprite == spriteState.pressedSprite) {
				image.sprite = m_NormalSprite;
			}
		}
	}
}
