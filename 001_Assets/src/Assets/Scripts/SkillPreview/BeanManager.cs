/*
 * Keeps the scene's beans by id. Refresh replaces them all, AddBean inserts or updates one,
 * UpdateBean sets skins, and DevoureBean removes one and hands it to the eating body.
 */
using System.Collections.Generic;
using GameMessages;
using UnityEngine;

// The beans of the in-game scene, as the server spawns, refreshes and devours them. Drawing them is the engine's part.
public class BeanManager : MonoBehaviour
{
	public class Bean
	{
		public ushort ID;

		public Vector2 Position;

		public float Value;

		public int SkinID;
	}

	public static BeanManager Inst;

	public float m_BeanRadius = 0.3f;

	public Vector2 m_DevouredCenterOffset;

	[HideInInspector]
	public bool m_IsSkillPreview;

	private Dictionary<ushort, Bean> m_Beans = new Dictionary<ushort, Bean>();

	private void Awake()
	{
		Inst = this;
	}

	private void OnDestroy()
	{
		if (Inst == this)
		{
			Inst = null;
		}
	}

	public int BeanCount
	{
		get { return m_Beans.Count; }
	}

	public void AddBean(BeanInfo info)
	{
		AddBean(info.id, info.pos, info.value);
	}

	public void AddBean(BeanIdAndPos info, float value)
	{
		AddBean(info.id, info.pos, value);
	}

	/// <summary>
	/// An id already present keeps its Bean object but gets the new position and value, and its
	/// skin goes back to 0.
	/// </summary>
	private void AddBean(ushort id, Vector2 pos, float value)
	{
		Bean bean;
		if (!m_Beans.TryGetValue(id, out bean))
		{
			bean = new Bean();
			bean.ID = id;
			m_Beans[id] = bean;
		}
		bean.Position = pos;
		bean.Value = value;
		bean.SkinID = 0;
	}

	/// <summary>
	/// Unknown ids are ignored; with a null body the bean is only removed.
	/// </summary>
	public void DevoureBean(ushort id, SlitherBody body, bool kill)
	{
		Bean bean;
		if (!m_Beans.TryGetValue(id, out bean))
		{
			return;
		}
		m_Beans.Remove(id);
		if (body != null)
		{
			body.OnDevoured(bean);
		}
	}

	/// <summary>
	/// Ids not currently held are skipped.
	/// </summary>
	public void UpdateBean(BeanFromSlitherInfo info)
	{
		for (int i = 0; i < info.beanIDs.Length; i++)
		{
			Bean bean;
			if (m_Beans.TryGetValue(info.beanIDs[i], out bean))
			{
				bean.SkinID = info.skinID;
			}
		}
	}

	/// <summary>
	/// Clears first, so beans absent from both arrays are gone; every bean in one width group
	/// shares that group's value.
	/// </summary>
	public void Refresh(BeanInfo[] beans, BeanInfoByWidth[] beansByWidth)
	{
		Clear();
		if (beans != null)
		{
			for (int i = 0; i < beans.Length; i++)
			{
				AddBean(beans[i]);
			}
		}
		if (beansByWidth != null)
		{
			for (int i = 0; i < beansByWidth.Length; i++)
			{
				for (int j = 0; j < beansByWidth[i].beans.Length; j++)
				{
					AddBean(beansByWidth[i].beans[j], beansByWidth[i].value);
				}
			}
		}
	}

	public void Clear()
	{
		m_Beans.Clear();
	}
}
