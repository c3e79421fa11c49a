/*
 * A selectable UI button that combines a pointer-driven press highlight with a separately
 * controlled selected state. The pointer handlers track whether the pointer is held and whether it
 * is over the button. The pressed image fades in only while both are true, and a click fires on
 * release only if the press started here, the pointer is still inside and no drag is in progress.
 * Select drives the selected overlay, the text colour and scale, and the swap between normal and
 * selected texts. Its tweens jump to their end values when the lobby tween manager has tweening
 * disabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class UISelectableButton : Selectable
{
	public Image m_Selected;

	public Image m_Pressed;

	public Text m_TextNormal;

	public Text m_TextSelected;

	public Text m_Text;

	public Color m_TextSelectedColor = Color.white;

	public Vector3 m_TextSelectedScale = new Vector3(1f, 1f, 1f);

	public float m_Fade = 0.2f;

	public bool m_IsSelected;

	public AudioItem m_SoundClicked;

	public UnityEvent onButtonClicked;

	public UnityEvent onSelect;

	private bool m_PointerDown;

	private bool m_PointerEnter;

	/// <summary>
	/// Set on the first Select call that finds m_Text, so deselecting restores the colour and scale
	/// the text had at that moment.
	/// </summary>
	private bool m_InitializedTextNormal;

	private Color m_TextNormalColor;

	private Vector3 m_TextNormalScale;

	protected override void OnDestroy()
	{
		bool flag = this.m_Pressed != null;
		if (flag)
		{
			this.m_Pressed.DOKill(false);
		}
		flag = (this.m_Selected != null && this.m_IsSelected);
		if (flag)
		{
			this.m_Selected.DOKill(false);
		}
		base.OnDestroy();
	}

	public virtual void Select(bool select)
	{
		this.m_IsSelected = select;
		if (this.m_Selected != null)
		{
			if (select)
			{
				this.m_Selected.gameObject.SetActive(true);
				// Killing first stops a fade-out that is still running, whose OnComplete would
				// otherwise hide the overlay after this fade-in.
				this.m_Selected.DOKill(false);
				this.AutoComplete(this.m_Selected.DOFade(1f, this.m_Fade));
				if (this.onSelect != null)
				{
					this.onSelect.Invoke();
				}
			}
			else
			{
				this.m_Selected.DOKill(false);
				// The overlay stays active during the fade and is deactivated only once its alpha
				// reaches 0.
				this.AutoComplete(this.m_Selected.DOFade(0f, this.m_Fade).OnComplete(delegate
				{
					this.m_Selected.gameObject.SetActive(false);
				}));
			}
		}
		if (this.m_Text != null)
		{
			if (!this.m_InitializedTextNormal)
			{
				this.m_TextNormalColor = this.m_Text.color;
				this.m_TextNormalScale = this.m_Text.rectTransform.localScale;
				this.m_InitializedTextNormal = true;
			}
			if (select)
			{
				this.m_Text.DOKill(false);
				this.AutoComplete(this.m_Text.DOColor(this.m_TextSelectedColor, this.m_Fade));
				this.AutoComplete(this.m_Text.rectTransform.DOScale(this.m_TextSelectedScale, this.m_Fade));
			}
			else
			{
				this.m_Text.DOKill(false);
				this.AutoComplete(this.m_Text.DOColor(this.m_TextNormalColor, this.m_Fade));
				this.AutoComplete(this.m_Text.rectTransform.DOScale(this.m_TextNormalScale, this.m_Fade));
			}
		}
		if (this.m_TextNormal != null)
		{
			this.m_TextNormal.gameObject.SetActive(!select);
		}
		if (this.m_TextSelected != null)
		{
			this.m_TextSelected.gameObject.SetActive(select);
		}
	}

	protected virtual void OnClicked()
	{
		SoundManager.PlayOnce(this.m_SoundClicked);
		this.onButtonClicked.Invoke();
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		bool pointerEnter = this.m_PointerEnter;
		if (pointerEnter)
		{
			this.FadePressedOut();
			// A click needs the press to have started on this button and no drag in progress, so
			// sliding onto the button and releasing does not click.
			if (this.m_PointerDown && !eventData.dragging)
			{
				this.OnClicked();
			}
		}
		this.m_PointerDown = false;
		base.OnPointerUp(eventData);
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		this.m_PointerDown = true;
		bool pointerEnter = this.m_PointerEnter;
		if (pointerEnter)
		{
			this.FadePressedIn();
		}
		base.OnPointerDown(eventData);
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		this.m_PointerEnter = false;
		bool pointerDown = this.m_PointerDown;
		if (pointerDown)
		{
			this.FadePressedOut();
		}
		base.OnPointerExit(eventData);
	}

	public override void OnPointerEnter(PointerEventData eventData)
	{
		this.m_PointerEnter = true;
		bool pointerDown = this.m_PointerDown;
		if (pointerDown)
		{
			this.FadePressedIn();
		}
		base.OnPointerEnter(eventData);
	}

	private void FadePressedIn()
	{
		if (this.m_Pressed != null)
		{
			this.m_Pressed.gameObject.SetActive(true);
			this.m_Pressed.DOKill(false);
			this.m_Pressed.DOFade(1f, this.m_Fade);
		}
	}

	private void FadePressedOut()
	{
		if (this.m_Pressed != null)
		{
			this.m_Pressed.DOKill(false);
			this.m_Pressed.DOFade(0f, this.m_Fade).OnComplete(delegate
			{
				this.m_Pressed.gameObject.SetActive(false);
			});
		}
	}

	/// <summary>
	/// When tweening is disabled, the tween is completed at once so its target value is applied
	/// within the same call; UITabPage relies on this to set tab visuals without animation.
	/// </summary>
	private void AutoComplete(Tweener tweener)
	{
		if (UILobby.Current != null && UILobby.Current.TweenManager.DisableTweening)
		{
			tweener.Complete();
		}
	}
}
