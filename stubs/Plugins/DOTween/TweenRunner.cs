// Stand-in for DOTween (DG.Tweening): the list of live tweens and the hidden "[DOTween]" object whose Update,
// run by the engine's frame loop like any MonoBehaviour, advances them by the frame's delta time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	internal static class TweenRunner
	{
		static readonly List<Tween> s_Tweens = new List<Tween>();
		static DOTweenComponent s_Component;

		internal static void Add(Tween tween)
		{
			if (s_Component == null)
			{
				s_Tweens.Clear(); // a new run of the player (the old runner went with its objects)
				GameObject go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				s_Component = go.AddComponent<DOTweenComponent>();
			}
			s_Tweens.Add(tween);
		}

		internal static void Update(float deltaTime, float unscaledDeltaTime)
		{
			foreach (Tween tween in s_Tweens.ToArray())
				tween.Update(deltaTime, unscaledDeltaTime);
			s_Tweens.RemoveAll(t => !t.m_Active);
		}

		// The live top-level tweens on a target (DOKill, DOComplete).
		internal static List<Tween> OnTarget(object target)
		{
			return s_Tweens.FindAll(t => t.m_Active && t.m_Parent == null && ReferenceEquals(t.m_Target, target));
		}
	}

	internal class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			// No DOTween.timeScale multiplies these deltas here, unlike DOTween's own component.
			TweenRunner.Update(Time.deltaTime, Time.unscaledDeltaTime);
		}
	}
}
