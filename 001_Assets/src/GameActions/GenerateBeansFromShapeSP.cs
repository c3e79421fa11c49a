/*
 * A state-machine action that asks the single-player scene to spawn beans from a ShapeSampler,
 * passing the minimum value, maximum value and player-relative options through unchanged. It then
 * finishes at once.
 */
using UnityEngine;

namespace GameActions {
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class GenerateBeansFromShapeSP : HutongGames.PlayMaker.FsmStateAction {
		public HutongGames.PlayMaker.FsmFloat minVal;
		public HutongGames.PlayMaker.FsmFloat maxVal;
		public HutongGames.PlayMaker.FsmBool playerRelative;

		[HutongGames.PlayMaker.RequiredField]
		[HutongGames.PlayMaker.ObjectType(typeof(ShapeSampler))]
		public HutongGames.PlayMaker.FsmObject shape;


		/// <summary>
		/// Only minVal, maxVal and shape get defaults here; playerRelative keeps whatever value it
		/// already had.
		/// </summary>
		public override void Reset ()
		{
			minVal = 0.2f;
			maxVal = 0.3f;
			shape = null;
		}

		public override void OnEnter ()
		{
			// If the scene is missing, or the assigned object is not a ShapeSampler, nothing is
			// spawned, but the action still finishes.
			if(InGameSceneSP.Inst != null) {
				var ss = shape.Value as ShapeSampler;
				if(ss != null) {
					InGameSceneSP.Inst.GenerateBeansFromShape(ss, minVal.Value, maxVal.Value, playerRelative.Value);			
				}
			}
			Finish ();
		}
	}
}
