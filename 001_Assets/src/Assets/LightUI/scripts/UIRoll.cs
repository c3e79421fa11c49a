/*
 * Shows a list of arbitrary data objects as a wheel of pooled UIRollItem previews placed along a
 * sine curve, and scrolls it by drags, taps or the Move methods. Awake builds a fixed pool of
 * previews once; SetInfos loads the data and snaps to the selection. Each Update reads the
 * base-class pointer state and may start a DOTween on m_CurrentPosition. UpdateLayout then turns
 * every entry into an angle, returns out-of-range previews to the pool and places in-range ones.
 * The selected index is not set by the Move calls: layout picks whichever entry sits within half
 * an interval of the centre.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class UIRoll : UIPointerBehaviour
{
	public enum RollType
	{
		TopToBottom,
		LeftToRight,
	}

	/// <summary>
	/// Along the roll axis x or y is the sine amplitude and the other component is a fixed
	/// coordinate; z and w scale opacity and size for entries below full factor.
	/// </summary>
	public Vector4	m_LayoutParams = new Vector4(0, 100, 1, 1);

	public float m_Interval = 10;

	public int 	m_SideCount = 2;

	public RollType	m_RollType;

	public float m_MoveDuration = 0.3f;

	public float m_MoveThreshold = 0.05f;

	public float m_PointSelectThreshold = 0.05f;

	public UIRollItem	m_SlitherPreviewPrefab;

	public float m_OffsetX;

	public float m_OffsetY;

	/// <summary>
	/// Starts at -1; the first SetInfos clamps it into range, and layout then keeps it on the entry
	/// nearest the centre.
	/// </summary>
	private int	m_SelectedIndex = -1;

	/// <summary>
	/// Index the running tween is heading for, which can differ from m_SelectedIndex until the
	/// wheel passes it.
	/// </summary>
	private int	m_TargetIndex;

	private GameObject	m_SelectedItem = null;

	class RollIPreviewInfo
	{
		public object  info;
		public UIRollItem 	previewInst;
	}

	List<RollIPreviewInfo> m_InfoList = new List<RollIPreviewInfo>();

	List<UIRollItem> m_RollIPreview = new List<UIRollItem>();

    /// <summary>
    /// Last data index each preview showed, or -1 if never placed; used to map a tapped preview
    /// back to its entry.
    /// </summary>
    Dictionary<UIRollItem, int> m_RollPreviewToIndex = new Dictionary<UIRollItem, int>();

	private float m_PointerPositionDown;

	/// <summary>
	/// Offset in the same degree units as the angles; -index * m_Interval puts that index at angle
	/// 0.
	/// </summary>
	private float m_CurrentPosition;

	private float m_SelectedFactor;

	bool m_CanPointSelect = false;

	Tweener m_Tweener;

	bool m_Init;

	// Use this for initialization
	void Awake () 
	{
		Init();
	}

	void Init()
	{
		// The visible band is 2 * (m_SideCount + 1) intervals wide, so at most 2 * m_SideCount + 3
		// entries fit, e.g. 7 for angles -30..30 with m_Interval 10 and m_SideCount 2.
		int count = 2 * m_SideCount + 3;
		for (int i = 0; i < count; i++)
		{
			GameObject go = GameObject.Instantiate(m_SlitherPreviewPrefab.gameObject, transform, false);
            UIRollItem topRoll = go.GetComponent<UIRollItem>();
            go.SetActive(false);
            m_RollIPreview.Add(topRoll);
            m_RollPreviewToIndex[topRoll] = -1;
		}

		m_Init = true;
	}

	// Update is called once per frame
	void Update () 
	{
		if(m_Init)
		{
			base.Update();
			UpdateRoll();
		}
	}

	void UpdateRoll()
	{
		if(PointerDown) 
		{
			// Records where the press began on the roll axis and allows a tap until the drag
			// passes the threshold.
			m_PointerPositionDown = m_RollType == RollType.TopToBottom ? PointerPosition.y : PointerPosition.x;
			m_CanPointSelect = true;
		}

		if(PointerPressing) 
		{	
			float f = m_RollType == RollType.TopToBottom ? (PointerPosition.y - m_PointerPositionDown) : (PointerPosition.x - m_PointerPositionDown);
			// With threshold 0.05 on a 1080-pixel-high screen, a drag over 54 pixels steps one
			// entry. The start point is then reset, so a long drag keeps stepping.
			float p = f / (float)Screen.height;

			if(Mathf.Abs(p) > m_MoveThreshold)
			{
				if (p > 0)
				{
					MovePrevious();
					m_PointerPositionDown = (m_RollType == RollType.TopToBottom) ? PointerPosition.y : PointerPosition.x;
				}
				else
				{
					MoveNext();
					m_PointerPositionDown = (m_RollType == RollType.TopToBottom) ? PointerPosition.y : PointerPosition.x;
				}

				// After a step the release no longer counts as a tap.
				m_CanPointSelect = false;
			}
		}

		if(PointerUp)
		{
			// A short press with little movement is a tap on a preview.
			if (m_CanPointSelect)
			{
				float f = m_RollType == RollType.TopToBottom ? (PointerPosition.y - m_PointerPositionDown) : (PointerPosition.x - m_PointerPositionDown);
				float p = f / ((m_RollType == RollType.TopToBottom ? (float)Screen.height : (float)Screen.width));
				if (Mathf.Abs(p) < m_MoveThreshold)
				{
					UpdatePointSelection();
				}
			}
		}

		UpdateLayout();
	}

	void UpdateLayout()
	{
		if(!m_Init)
			return ;

		if(m_InfoList == null)
			return;

		if(m_InfoList.Count < 1)
			return;

		// With m_Interval 10 and m_SideCount 2 the visible angles run from -30 to 30.
		float rangeMin = - m_Interval * (m_SideCount + 1);
		float rangeMax = -rangeMin;

		// Out-of-range previews are released before any are acquired, so the small pool always has
		// them back in time for newly visible entries.
		for(int i = 0; i < m_InfoList.Count; ++i) 
		{
			RollIPreviewInfo stpInfo = m_InfoList[i];
			float angle = m_CurrentPosition + i * m_Interval;
			if(angle < rangeMin || angle > rangeMax)
			{
				ReleaseSlitherPreview(stpInfo.previewInst);
				stpInfo.previewInst = null;
				continue;
			}
		}

		for(int i = 0; i < m_InfoList.Count; ++i) 
		{
			RollIPreviewInfo stpInfo = m_InfoList[i];
			float angle = m_CurrentPosition + i * m_Interval;
			if(angle < rangeMin || angle > rangeMax) continue;

			if(stpInfo.previewInst == null)
			{
				stpInfo.previewInst = AcquireSlitherPreview();
			}

			// Angles are read as degrees, e.g. angle 20 gives sin ≈ 0.342, so y ≈ 34.2 when the
			// amplitude is 100.
			float rad = Mathf.Deg2Rad * angle;
			// With range 30 and interval 10: angle 0 gives 3 and full scale and opacity, angle 20
			// gives 1 and a factor of 1/3.
			float distanceFactor = ((rangeMax - Mathf.Abs(angle)) / m_Interval);
			float scaleFactor = Mathf.Clamp01(distanceFactor / (m_SideCount + 1));
			float opacity = Mathf.Clamp01(distanceFactor / (m_SideCount + 1));
			// Angle 4 gives 0.6 and selects the entry; angle 5 gives exactly 0.5 and does not.
			float selectFactor = Mathf.Clamp01(1f - (Mathf.Abs(angle) / m_Interval));
			
			Vector3 newPos = (m_RollType == RollType.TopToBottom) ? new Vector3(m_LayoutParams.x, m_LayoutParams.y * Mathf.Sin(rad)) 
				: new Vector3(m_LayoutParams.x * Mathf.Sin(rad), m_LayoutParams.y);

			if (m_RollType == RollType.TopToBottom)
				newPos.x += m_OffsetX * Mathf.Abs(newPos.y);
			else
				newPos.y += m_OffsetY * Mathf.Abs(newPos.x);

			// The selected entry gets the highest sibling index and draws over its neighbours,
			// which get lower values as they sit further away.
			int siblingIndex = (m_SideCount + 1) - Mathf.Abs(m_SelectedIndex - i) ;

			stpInfo.previewInst.gameObject.SetActive(true);
			stpInfo.previewInst.GetComponent<RectTransform>().localPosition = newPos;
			stpInfo.previewInst.SetDataInfo(stpInfo.info);
			stpInfo.previewInst.Selectd(m_SelectedIndex == i);
			stpInfo.previewInst.transform.SetSiblingIndex(siblingIndex);
			m_RollPreviewToIndex[stpInfo.previewInst] = i;

			CheckSelectedChange(selectFactor, i);

			// Only partly faded or shrunk entries are scaled by z and w, so the centred entry
			// stays at full opacity and size.
			opacity = (opacity != 1) ? Mathf.Clamp01(opacity * m_LayoutParams.z) : opacity;
			stpInfo.previewInst.SetOpacity(opacity);

			scaleFactor = (scaleFactor != 1) ? Mathf.Clamp01(scaleFactor * m_LayoutParams.w) : scaleFactor;
			stpInfo.previewInst.SetScale(scaleFactor);
		}
	}

	private UIRollItem AcquireSlitherPreview()
	{
		// Returns null when the pool is empty.
		if(m_RollIPreview.Count == 0) return null;
		UIRollItem obj = m_RollIPreview[0];
		m_RollIPreview.RemoveAt(0);
		return obj;
	}

	private void ReleaseSlitherPreview(UIRollItem inst)
	{
		if(inst != null)
		{
			m_RollIPreview.Add(inst);
			inst.gameObject.SetActive(false);
		}
	}

	private void SnapToSelected()
	{
		m_CurrentPosition = -m_SelectedIndex * m_Interval;
	}

	public void MoveNext()
	{
		// Clamped to the last entry. The running tween is killed first so two tweens do not drive
		// m_CurrentPosition at once.
		m_TargetIndex = Mathf.Min(m_TargetIndex + 1, m_InfoList.Count - 1);
		float target = -m_TargetIndex * m_Interval;
		if(m_Tweener != null) m_Tweener.Kill();
		m_Tweener = DOTween.To(() => m_CurrentPosition, v => m_CurrentPosition = v, target, m_MoveDuration);
	}

	public void MovePrevious()
	{
		m_TargetIndex = Mathf.Max(m_TargetIndex - 1, 0);
		float target = -m_TargetIndex * m_Interval;
		if(m_Tweener != null) m_Tweener.Kill();
		m_Tweener = DOTween.To(() => m_CurrentPosition, v => m_CurrentPosition = v, target, m_MoveDuration);
	}

	public void MoveTo(int index)
	{
		m_TargetIndex = Mathf.Clamp(index, 0, m_InfoList.Count - 1);
		float target = -m_TargetIndex * m_Interval;
		if(m_Tweener != null) m_Tweener.Kill();
		m_Tweener = DOTween.To(() => m_CurrentPosition, v => m_CurrentPosition = v, target, m_MoveDuration);
	}

	public void MoveFromTop()
	{
		// Starts the wheel one full list length past the start and rolls back to the selection
		// over twice the normal duration.
		m_CurrentPosition = m_InfoList.Count * m_Interval;
		float target = -m_SelectedIndex * m_Interval;
		if(m_Tweener != null) m_Tweener.Kill();
		m_Tweener = DOTween.To(() => m_CurrentPosition, v => m_CurrentPosition = v, target, m_MoveDuration * 2);
	}
	
	public void MoveFromBottom()
	{
		m_CurrentPosition = -m_InfoList.Count * m_Interval;
		float target = -m_SelectedIndex * m_Interval;
		if(m_Tweener != null) m_Tweener.Kill();
		m_Tweener = DOTween.To(() => m_CurrentPosition, v => m_CurrentPosition = v, target, m_MoveDuration * 2);
	}

	public void SetInfos(List<object> infoList)
	{
        // Kill(true) completes the running tween before the previews are released and the list is
        // rebuilt.
        if (m_Tweener != null) m_Tweener.Kill(true);
        for (int i = 0; i < m_InfoList.Count; i++)
        {
            var info = m_InfoList[i];
            ReleaseSlitherPreview(info.previewInst);
        }
        m_InfoList.Clear();
		foreach(var info in infoList)
		{
			RollIPreviewInfo stpInfo = new RollIPreviewInfo();
			stpInfo.info = info;
			m_InfoList.Add(stpInfo);
		}

		// On first load m_SelectedIndex -1 becomes 0. Later loads keep the old selection if it is
		// still in range.
		m_SelectedIndex = Mathf.Clamp(m_SelectedIndex, 0, m_InfoList.Count - 1);
		m_TargetIndex = m_SelectedIndex;
		SnapToSelected();
		UpdateLayout();
	}

	public int SelectedIndex
	{
		get
		{
			return m_SelectedIndex;
		}

		set
		{
			// Clamps to the list, and only a real change snaps without a tween and relays out.
			int idx = Mathf.Clamp(value, 0, m_InfoList.Count - 1);
			if (m_SelectedIndex != idx)
			{
				m_SelectedIndex = idx;
				m_TargetIndex = m_SelectedIndex;
				SnapToSelected();
				UpdateLayout();
			}
		}
	}

	public float SelectedFactor
	{
		get
		{
			return m_SelectedFactor;
		}
	}

	void CheckSelectedChange(float selectedFactor, int i)
	{
		if(selectedFactor > 0.5f)
		{
			m_SelectedIndex = i;
			m_SelectedFactor = selectedFactor;
		}
	}

    void UpdatePointSelection()
    {
        int index = -1;
        // Released previews keep their old index but are inactive, so they are skipped.
        foreach(var item in m_RollPreviewToIndex)
        {
            if (item.Value == -1)
                continue;
			
			UIRollItem preview = item.Key;
			if (!preview.gameObject.activeSelf)
				continue;
				
            Vector3 previewPos = Camera.main.WorldToScreenPoint(preview.transform.position);
            float p = ((m_RollType == RollType.TopToBottom) ? (PointerPosition.y - previewPos.y) : (PointerPosition.x - previewPos.x)) / (((m_RollType == RollType.TopToBottom) ? (float)Screen.height : (float)Screen.width));
            // When several previews fall inside the band, the last one visited wins.
            if (Mathf.Abs(p) < m_PointSelectThreshold)
                index = item.Value;
        }
        if (index != -1)
            MoveTo(index);
    }

    /// <summary>
    /// In play mode, draws each preview's tap band: ±m_PointSelectThreshold of the screen along the
    /// roll axis and half the roll's rect across it.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        if (Application.isPlaying)
        {
            Gizmos.color = Color.yellow;
            
            var rt = GetComponent<RectTransform>();
            foreach (var item in m_RollPreviewToIndex)
            {
                var preview = item.Key;
                Vector3 pos = preview.transform.position;
                Vector3 screenPos = Camera.main.WorldToScreenPoint(preview.transform.position);
                if (m_RollType == RollType.TopToBottom)
                {
                    screenPos.x += rt.rect.width * 0.5f;
                    screenPos.y += 2.0f * m_PointSelectThreshold * Screen.height;
                }
                else
                {
                    screenPos.x += 2.0f * m_PointSelectThreshold * Screen.width;
                    screenPos.y += rt.rect.height * 0.5f;
                }
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(screenPos);
                Gizmos.DrawWireCube(pos, MathUtility.Abs(worldPos - pos));
            }
        }
    }
}
