/*
 * Keeps the latest network-synced state for one snake: head info (id, width, speed, head position)
 * and player stats (score, rank, kill counts). The Sync overloads store incoming messages and pass
 * positions to the SlitherBody component, and to SlitherBodyPhysics when one is attached. Both
 * components are fetched in Awake, so Awake must run before any Sync that reaches the body. The
 * read-only properties return zero until the matching info has arrived.
 */
using System.Collections.Generic;
using UnityEngine;

public class Slither : MonoBehaviour
{
	public Slither()
	{
	}

	/// <summary>
	/// m_BodyPhysics may be null, so every Sync checks it before forwarding.
	/// </summary>
	private void Awake()
	{
		this.m_Body = base.GetComponent<SlitherBody>();
		this.m_BodyPhysics = base.GetComponent<SlitherBodyPhysics>();
		// Applies the stored name, which stays empty until the name setter has been called.
		base.name = this.m_SlitherName;
	}

	public void Sync(GameMessages.SlitherPlayerInfo playerInfo)
	{
		this.m_PlayerInfo = playerInfo;
	}

	public void Sync(GameMessages.SlitherHeadInfo info)
	{
		this.m_HeadInfo = info;
		this.m_Body.SetHead(info.head, info.speed, 0f, info.width);
		if (this.m_BodyPhysics != null)
		{
			this.m_BodyPhysics.Sync(info.head, info.speed);
		}
	}

	public void Sync(IList<Vector2> points)
	{
		this.m_Body.SetBody(points);
		if (this.m_BodyPhysics != null)
		{
			this.m_BodyPhysics.Sync(points);
		}
	}

	public void Sync(uint id, Vector2 speed, float width, IList<Vector2> points)
	{
		// A full body update can arrive before any head message, so head info is created here if
		// needed.
		if (this.m_HeadInfo == null)
		{
			this.m_HeadInfo = new GameMessages.SlitherHeadInfo();
		}
		this.m_HeadInfo.id = id;
		this.m_HeadInfo.width = width;
		this.m_HeadInfo.speed = speed;
		// The first point is taken as the head, so an empty list keeps the earlier head position,
		// or the default if none was set.
		if (points.Count > 0)
		{
			this.m_HeadInfo.head = points[0];
		}
		this.m_Body.SetBody(speed, width, points);
		if (this.m_BodyPhysics != null)
		{
			this.m_BodyPhysics.Sync(speed, points);
		}
	}

	/// <summary>
	/// Sets only the id; a freshly created head info keeps default width and speed.
	/// </summary>
	public void Sync(uint id)
	{
		if (this.m_HeadInfo == null)
		{
			this.m_HeadInfo = new GameMessages.SlitherHeadInfo();
		}
		this.m_HeadInfo.id = id;
	}

	public float Width
	{
		get
		{
			float result;
			if (this.m_HeadInfo != null)
			{
				result = this.m_HeadInfo.width;
			}
			else
			{
				result = 0f;
			}
			return result;
		}
	}

	public float Score
	{
		get
		{
			float result;
			if (this.m_PlayerInfo != null)
			{
				result = this.m_PlayerInfo.score;
			}
			else
			{
				result = 0f;
			}
			return result;
		}
	}

	public int Rank
	{
		get
		{
			int result;
			if (this.m_PlayerInfo != null)
			{
				result = this.m_PlayerInfo.playerRank;
			}
			else
			{
				result = 0;
			}
			return result;
		}
	}

	public int ContinueKill
	{
		get
		{
			int result;
			if (this.m_PlayerInfo != null)
			{
				result = this.m_PlayerInfo.continueKillCount;
			}
			else
			{
				result = 0;
			}
			return result;
		}
	}

	public int TotalKill
	{
		get
		{
			int result;
			if (this.m_PlayerInfo != null)
			{
				result = this.m_PlayerInfo.totalKillCount;
			}
			else
			{
				result = 0;
			}
			return result;
		}
	}

	public uint ID
	{
		get
		{
			uint result;
			if (this.m_HeadInfo != null)
			{
				result = this.m_HeadInfo.id;
			}
			else
			{
				result = 0u;
			}
			return result;
		}
	}

	public SlitherBody Body
	{
		get
		{
			return this.m_Body;
		}
	}

	/// <summary>
	/// Hides Component.name so the stored name and the GameObject name change together; null and
	/// empty values both become string.Empty.
	/// </summary>
	public new string name
	{
		get
		{
			return this.m_SlitherName;
		}
		set
		{
			if (!string.IsNullOrEmpty(value))
			{
				this.m_SlitherName = value;
				base.name = value;
			}
			else
			{
				this.m_SlitherName = string.Empty;
				base.name = string.Empty;
			}
		}
	}

	public GameMessages.SlitherHeadInfo HeadInfo
	{
		get
		{
			return this.m_HeadInfo;
		}
	}

	public string Area { get; set; }

	private GameMessages.SlitherHeadInfo m_HeadInfo;

	/// <summary>
	/// Set only by Sync(SlitherPlayerInfo), which stores the reference without copying.
	/// </summary>
	private GameMessages.SlitherPlayerInfo m_PlayerInfo;

	private SlitherBody m_Body;

	private SlitherBodyPhysics m_BodyPhysics;

	private string m_SlitherName = string.Empty;
}
