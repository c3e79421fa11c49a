/*
 * Extends the uGUI ScrollRect with previous/next buttons that tween the content by about one item,
 * helpers that scroll to an item, the start or the end, and a copy of the scrollbar handle whose
 * size is tweened during ScrollToEnd. Awake reads the scroll direction from the content pivot and
 * the cells per grid line. IsPositive and Sign turn those into the sign of ContentPos. Item size
 * is estimated as ContentSize divided by the number of rows. Rows come from active children, or
 * from an attached data scroll view, grouped by cells per line.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class UIScrollRect : UnityEngine.UI.ScrollRect
{
	public Button	m_PreButton;

	public Button	m_NextButton;

	public float	m_ButtonScrollAmount = 1;

	public float	m_ButtonScrollDuration = 0.2f;

	RectTransform 	m_TransitHandle;

	Vector2			m_TransitHandleTargetSize;

	int 			m_ActiveChildCount;

	bool 			m_IsTopToBottom;

	bool 			m_IsLeftToRight;

	int 			m_OneLineCellCount;
	
	LightUI.UIDataScrollView 			m_DataScrollView;	// 通过代码设置，而不是绑定到prefab上的机制，所以故意把变量名设置得稍显啰嗦了。

	protected override void Awake()
	{
		if (m_PreButton != null) m_PreButton.onClick.AddListener(OnPrelClicked);
		if (m_NextButton != null) m_NextButton.onClick.AddListener(OnNextClicked);

		if(content != null)
		{
			// A vertical content pivoted above centre scrolls top to bottom; a horizontal content
			// pivoted left of centre scrolls left to right.
			m_IsTopToBottom = vertical && content.pivot.y > 0.5f;
			m_IsLeftToRight = !vertical && content.pivot.x < 0.5f;
		}

		// Computed once, so later changes to the grid or the rect are not reflected.
		m_OneLineCellCount = GetOneLineCellCount();

		base.Awake();
	}

	void Update()
	{
		if (content == null) return;

        m_ActiveChildCount = this.GetActiveChildCount();
		bool hasChild = m_ActiveChildCount > 0;
		
		float halfSize = 0.5f * this.ApproximateItemSize;

		// For top-to-bottom, Sign is -1 and the button shows once ContentPos reaches half an item.
		// For left-to-right it shows once ContentPos is below -halfSize.
		if (m_PreButton != null) m_PreButton.gameObject.SetActive(hasChild && this.IsPositive(ContentPos < -this.Sign() * halfSize));
		// Shown while more than half an item lies past the viewport, e.g. content 1000, view 400,
		// item 100: shown at offset 0, hidden at offset 560.
		if (m_NextButton != null) m_NextButton.gameObject.SetActive(hasChild && this.Sign() * ContentPos + ContentSize > this.ViewSize + halfSize);

		if (m_TransitHandle != null)
		{
			// Tweens the handle copy only when the real handle's size has changed.
			if ((m_TransitHandleTargetSize - scrollbar.handleRect.rect.size).sqrMagnitude > 0.000001f)
			{
				m_TransitHandleTargetSize = scrollbar.handleRect.rect.size;	
				m_TransitHandle.DOSizeDelta(m_TransitHandleTargetSize, m_ButtonScrollDuration);
			}
		}
	}
	
	void OnPrelClicked()
	{
		float unit = this.ApproximateItemSize;
		if (this.horizontal)
		{
			float limit = this.Sign() * unit * this.elasticity;
			// Snaps to a whole item before stepping, e.g. unit 100 at -230 snaps to -200 and moves
			// to -100. The move is capped at one elastic margin past the start.
			float pos = SnapPosition(this.ContentPos, unit) + unit * m_ButtonScrollAmount;
			this.content.DOAnchorPosX(Mathf.Min(pos, limit), m_ButtonScrollDuration);
		}
		else
		{
			float limit = -unit * this.elasticity;
			float pos = SnapPosition(this.ContentPos, unit) - unit * m_ButtonScrollAmount;
			this.content.DOAnchorPosY(Mathf.Max(pos, limit), m_ButtonScrollDuration);
		}
	}
	
	void OnNextClicked()
	{
		float unit = this.ApproximateItemSize;
		if (this.horizontal)
		{
			// Capped at the far end of the content, plus one item times the elasticity.
			float limit = -content.rect.width + viewport.rect.width - unit * this.elasticity;
			float pos = SnapPosition(content.anchoredPosition.x, unit) - unit * m_ButtonScrollAmount;
			this.content.DOAnchorPosX(Mathf.Max(pos, limit), m_ButtonScrollDuration);
		}
		else
		{
			float limit = content.rect.height - viewport.rect.height + unit * this.elasticity;
			float pos = SnapPosition(content.anchoredPosition.y, unit) + unit * m_ButtonScrollAmount;
			this.content.DOAnchorPosY(Mathf.Min(pos, limit), m_ButtonScrollDuration);
		}
	}

	public void ScrollToItem(int idx, bool tween = false, bool bottomToTop = false)
	{
		StartCoroutine(DoScrollToItem(idx, tween, bottomToTop));
	}

	public void ScrollToStart()
	{
		// Does nothing when the content fits in the view. A duration of 0 or less jumps instead of
		// tweening.
		float diff = this.ContentSize - this.ViewSize;
		if (diff > 0f)
		{
			if (m_ButtonScrollDuration <= 0f)
			{
				this.ContentPos = 0f;
			}
			else
			{
				DOTween.To(() => this.ContentPos, x => this.ContentPos = x, 0f, m_ButtonScrollDuration);
			}
		}
	}
	
	public void ScrollToEnd()
	{
		RectTransform handle = this.scrollbar.handleRect;

		CanvasGroup handleCanvasGroup = handle.GetComponent<CanvasGroup>();
		// The copy is made after this, so it carries a CanvasGroup as well.
		if (handleCanvasGroup == null)
		{
			handleCanvasGroup = handle.gameObject.AddComponent<CanvasGroup>();
		}
		
		if (m_TransitHandle == null)
		{
			m_TransitHandle = GameObject.Instantiate<RectTransform>(handle, handle.transform.parent);
			if (this.vertical)
			{
				// Pivot and anchors share one point with zero offset, so size tweens grow the copy
				// from that corner.
				m_TransitHandle.pivot = new Vector2(0.5f, m_IsTopToBottom ? 0f : 1f);
			}
			else
			{
				m_TransitHandle.pivot = new Vector2(m_IsLeftToRight ? 1f : 0f, 0.5f);
			}
			m_TransitHandle.anchorMin = m_TransitHandle.pivot;
			m_TransitHandle.anchorMax = m_TransitHandle.pivot;
			m_TransitHandle.anchoredPosition = new Vector2(0f, 0f);
			m_TransitHandle.sizeDelta = handle.rect.size;
		}
		m_TransitHandle.GetComponent<CanvasGroup>().alpha = 1f;

		// Hides the real handle while the copy animates; ResetTransitHandle swaps them back after
		// the scroll duration.
		handleCanvasGroup.alpha = 0f;

		// Cancels a pending reset, and any scroll coroutine already running, from an earlier call.
		this.CancelInvoke();
		this.Invoke("ResetTransitHandle", m_ButtonScrollDuration);

		this.StopAllCoroutines();
		this.StartCoroutine(DoScrollToEnd());
	}

	IEnumerator DoScrollToItem(int idx, bool tween, bool bottomToTop = false)
	{
		// Waits for the end of two frames, so sizes are read at that later point.
		yield return Yielders.EndOfFrame;
		yield return Yielders.EndOfFrame;

		if(m_OneLineCellCount > 0){
			// Turns an item index into a row, e.g. 3 cells per line makes item 7 row 2.
			idx /= m_OneLineCellCount;
		}

		float unit = this.ApproximateItemSize;
		if (tween)
		{
			if (this.horizontal)
			{
				float pos = -unit * idx;
				// The tweened path allows the elastic margin; the immediate path below clamps
				// exactly at the end.
				float limit = -content.rect.width + viewport.rect.width - unit * this.elasticity;
				this.content.DOAnchorPosX(Mathf.Max(pos, limit), m_ButtonScrollDuration);
			}
			else
			{
				float pos = unit * idx;
				float limit = content.rect.height - viewport.rect.height + unit * this.elasticity;
				// bottomToTop flips the sign of the vertical target.
				this.content.DOAnchorPosY(( bottomToTop ? -1 : 1) * Mathf.Min(pos, limit), m_ButtonScrollDuration);
			}
		}
		else
		{
			if (this.horizontal)
			{
				float pos = -unit * idx;
				float limit = -content.rect.width + viewport.rect.width;
				this.content.anchoredPosition = new Vector2(Mathf.Max(pos, limit), this.content.anchoredPosition.y);
			}
			else
			{
				float pos = unit * idx;
				float limit = content.rect.height - viewport.rect.height;
				this.content.anchoredPosition = new Vector2(this.content.anchoredPosition.x, ( bottomToTop ? -1 : 1) * Mathf.Min(pos, limit));
			}
		}
	}

	IEnumerator DoScrollToEnd()
	{
		yield return Yielders.EndOfFrame;
		yield return Yielders.EndOfFrame;

		float diff = this.ContentSize - this.ViewSize;
		if (diff > 0f)
		{
			// Stops any inertia so it does not fight the new position.
			this.StopMovement();
			// For top-to-bottom, Sign is -1, so content 1000 and view 400 gives 600.
			float pos = - this.Sign() * diff;
			if (m_ButtonScrollDuration <= 0f)
			{
				this.ContentPos = pos;
			}
			else
			{
				DOTween.To(() => this.ContentPos, x => this.ContentPos = x, pos, m_ButtonScrollDuration);
			}
		}
	}

	void ResetTransitHandle()
	{
		RectTransform handle = this.scrollbar.handleRect;
		handle.GetComponent<CanvasGroup>().alpha = 1f;
		m_TransitHandle.GetComponent<CanvasGroup>().alpha = 0f;
	}

	float SnapPosition(float pos, float unit)
	{
		// Rounds to the nearest multiple of unit, e.g. 230 with unit 100 gives 200.
		return Mathf.Round(pos / unit) * unit;
	}

	public Scrollbar scrollbar {
		get
		{
			return (this.vertical ? verticalScrollbar : horizontalScrollbar);
		}
	}

	public float ContentSize {
		get
		{
			return (this.vertical ? content.rect.height : content.rect.width);
		}
	}
	public float ViewSize {
		get
		{
			return (this.vertical ? viewport.rect.height : viewport.rect.width);
		}
	}
	public float ContentPos {
		get
		{
			return (this.vertical ? content.anchoredPosition.y : content.anchoredPosition.x);
		}
		set 
		{
			Vector2 pos = content.anchoredPosition;
			if (this.vertical)
				pos.y = value;
			else
				pos.x = value;
			content.anchoredPosition = pos;
		}
	}
	public bool IsPositive(bool b)
	{
		if (this.vertical) 
		{
			// Flips b for top-to-bottom or right-to-left content, so one comparison serves all
			// four directions.
			return m_IsTopToBottom ? !b : b;
		} 
		else
		{
			return m_IsLeftToRight ? b : !b;
		}
	}

	public float Sign()
	{
		return this.IsPositive(true) ? 1f : -1f;
	}

	public bool IsTopToBottom {
		get
		{
			return m_IsTopToBottom;
		}
	}

	public bool IsLeftToRight {
		get
		{
			return m_IsLeftToRight;
		}
	}

	float ApproximateItemSize {
		get
		{
			// 行数（item宽度相同，横向时，】行数是高度
			int idx = m_OneLineCellCount > 0 ? Mathf.CeilToInt((float)m_ActiveChildCount / m_OneLineCellCount) : m_ActiveChildCount;		
			// E.g. 10 active children at 3 per line make 4 rows, and content 800 makes 200. Max(1)
			// avoids dividing by zero when empty.
			return ContentSize / Mathf.Max(idx, 1);
		}
	}

	int GetActiveChildCount()
	{
		// An attached data scroll view's item count is used instead of counting children.
		if(m_DataScrollView != null)
			return m_DataScrollView.ItemCount;

		int ret = 0;
        for (int i = 0; i < this.content.transform.childCount; i++)
        {
            ret += this.content.transform.GetChild(i).gameObject.activeSelf ? 1 : 0;
        }

		return ret;
	}

	int GetOneLineCellCount()
	{
		if(content == null)
			return 1;

		GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
		int cnt = 1;

		if(grid != null)
		{
			if(vertical)
			{
				float itempitch = grid.cellSize.x + grid.spacing.x;
				// Counts the cells that fit across, e.g. width 500, cell 100 and spacing 10 give
				// floor(510/110) = 4. The result is at least 1.
				cnt = Mathf.FloorToInt( (GetComponent<RectTransform>().sizeDelta.x + grid.spacing.x) / itempitch);
			}
			else if(horizontal)
			{
				float itempitch = grid.cellSize.y + grid.spacing.y;
				cnt = Mathf.FloorToInt( (GetComponent<RectTransform>().sizeDelta.y + grid.spacing.y) / itempitch);
			}
		}
		cnt = Mathf.Max(cnt, 1);

		return cnt;
	}

	public void SetUIDataScrollView(LightUI.UIDataScrollView scrollView)
	{
		m_DataScrollView = scrollView;
	}
}
