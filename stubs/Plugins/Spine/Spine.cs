// Stand-in for the Spine runtime (Spine): skeleton and animation state as plain holders. Nothing is drawn and the
// skeleton data can't be had here, so an animation lasts no time: a non-looping one completes on the next frame.
using System.Collections.Generic;

namespace Spine
{
	public class Skeleton
	{
		public float A = 1f;

		public void SetToSetupPose() { }
	}

	public delegate void TrackEntryDelegate(TrackEntry trackEntry);

	public class TrackEntry
	{
		internal bool m_Loop;
		internal bool m_Completed;

		public event TrackEntryDelegate Complete;

		internal void FireComplete()
		{
			m_Completed = true;
			if (Complete != null) Complete(this);
		}
	}

	public class AnimationState
	{
		readonly List<TrackEntry> m_Entries = new List<TrackEntry>();

		public void ClearTracks()
		{
			m_Entries.Clear();
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			m_Entries.Clear();
			return AddAnimation(trackIndex, animationName, loop, 0f);
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = new TrackEntry { m_Loop = loop };
			m_Entries.Add(entry);
			return entry;
		}

		// Completes the first queued non-looping animation (each lasts no time).
		internal void Update()
		{
			TrackEntry entry = m_Entries.Find(e => !e.m_Loop && !e.m_Completed);
			if (entry != null) entry.FireComplete();
		}
	}
}

namespace Spine.Unity
{
	public class SkeletonDataAsset : UnityEngine.ScriptableObject
	{
	}

	public class SkeletonRenderer : UnityEngine.MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;

		public Skeleton Skeleton { get; } = new Skeleton();

		public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }
	}

	public class SkeletonAnimation : SkeletonRenderer
	{
		public AnimationState AnimationState { get; } = new AnimationState();

		void Update()
		{
			AnimationState.Update();
		}
	}
}
