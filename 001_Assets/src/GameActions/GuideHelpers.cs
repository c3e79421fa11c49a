/*
 * Two actions built on LocalPlayerDatabase's guide records. IsGuideComplete reads whether a guide
 * id is done into a bool variable, once or every frame. GuideComplete marks a guide as done and
 * can also claim its reward: it builds an async sequence that sets the guide, optionally exchanges
 * the guide's exchange code with the server, refreshes player info, and finishes only when that
 * sequence ends.
 */
using UnityEngine;

namespace GameActions {
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class IsGuideComplete : HutongGames.PlayMaker.FsmStateAction {
		public int guideID;

		[HutongGames.PlayMaker.RequiredField]
		[HutongGames.PlayMaker.UIHint(HutongGames.PlayMaker.UIHint.Variable)]
		public HutongGames.PlayMaker.FsmBool store;

		public bool everyFrame;

		public override void Reset ()
		{
			guideID = 0;
			store = null;
			everyFrame = false;
		}

		public override void OnEnter ()
		{
			store.Value = LocalPlayerDatabase.IsGuideComplete(guideID);
			if(!everyFrame)
				Finish();
		}

		public override void OnUpdate ()
		{
			store.Value = LocalPlayerDatabase.IsGuideComplete(guideID);
		}
	}

	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class GuideComplete : HutongGames.PlayMaker.FsmStateAction {
		public int guideID;
		public HutongGames.PlayMaker.FsmBool requestReward;

		public override void Reset ()
		{
			guideID = 0;
			requestReward = true;
		}

		public override void OnEnter ()
		{
			// A guide that is already complete skips every step, including the analytics report,
			// and finishes at once.
			if(!LocalPlayerDatabase.IsGuideComplete(guideID)) {

				// Steps added to the sequence do not run until seq.Run is called below. The report
				// and offline-info calls that follow run right away.
				GameMessages.GameAsyncSequence seq = new GameMessages.GameAsyncSequence();
				seq.Add(() => {
					return LocalPlayerDatabase.SetGuide(guideID);
				});

                LocalPlayerDatabase.ReportEvent(GameMessages.Event.CLICK_COUNT, 101.ToString(), Application.identifier);
                OfflineManager.Inst.SetNewPlayerGuideInfo();

				//if needed, request the reward from the server
				if(requestReward.Value && !string.IsNullOrEmpty(LocalResources.GuideTable.Get(guideID).ExchangeCode)) {
					seq.Add(() => {
						return RequestGuideReward();
					});

					seq.Add(() => {
						return LocalPlayerDatabase.RefreshPlayerInfo();
					});
				}

				// Finish is used for both outcomes, so the state moves on even if setting the
				// guide or claiming the reward fails.
				seq.Run(
					onSuccess: Finish,
					onFail: Finish);
			} else {
				Finish();
			}
		}

		/// <summary>
		/// Returns the async callback that the sequence waits on. On success the response is stored
		/// in GameRuntimeMP.GuideRewards, where other code can read it.
		/// </summary>
		GameMessages.GameAsyncCallback RequestGuideReward() {
			var req = new GameMessages.HttpRequestExchangeRewards();
			req.exchangeCode = LocalResources.GuideTable.Get(guideID).ExchangeCode;
			Debug.LogFormat("RequestGuideReward {0}", req.exchangeCode);
			return GameHttpManager.Inst.Send<GameMessages.HttpResponseExchangeRewards>(req,
				(GameMessages.HttpResponseExchangeRewards response) => {
					GameRuntimeMP.GuideRewards = response;
				}, null, null, true);
		}
	}

}
