/*
 * Does the same state-to-asset selection as UIStateImage but for textures on a RawImage: the
 * setter clamps the index into the list, assigns that texture and can apply native size.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class UIStateRawImage : MonoBehaviour
{
	public List<Texture> m_Sprites;

	public bool m_UseNativeSize;

	[HideInInspector]
	[SerializeField]
	private int m_State;

	private RawImage m_Image;

	private void Awake()
	{
		this.m_Image = base.GetComponent<RawImage>();
	}

	public int State
	{
		get
		{
			return this.m_State;
		}
		set
		{
			if (this.m_Sprites == null || this.m_Sprites.Count == 0)
			{
				this.m_State = 0;
			}
			else
			{
				// Looks up the RawImage here when State is set before Awake has run; if there is
				// no RawImage, the assignment is dropped.
				if (this.m_Image == null)
				{
					this.m_Image = base.GetComponent<RawImage>();
					if (this.m_Image == null)
					{
						return;
					}
				}
				this.m_State = Mathf.Clamp(value, 0, this.m_Sprites.Count - 1);
				this.m_Image.texture = this.m_Sprites[this.m_State];
				bool useNativeSize = this.m_UseNativeSize;
				if (useNativeSize)
				{
					this.m_Image.SetNativeSize();
				}
			}
		}
	}

	public void ToggleState()
	{
		this.State = (this.State + 1) % this.m_Sprites.Count;
	}

	public RawImage getImg()
	{
		return this.m_Image;
	}
}
