/*
 * Turns pointer events on a UI object into FSM events for as long as the state is active. On enter
 * it subscribes five handlers to the object's EventTriggerListener. On exit it removes the same
 * handlers, so each handler only forwards its matching event while the state is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace GameActions {
	[HutongGames.PlayMaker.ActionCategory("GameActions")]
	public class UITriggerEvent : HutongGames.PlayMaker.FsmStateAction {
		[HutongGames.PlayMaker.RequiredField]
		[HutongGames.PlayMaker.CheckForComponent(typeof(UIBehaviour))]
		public HutongGames.PlayMaker.FsmGameObject gameObject;

		public HutongGames.PlayMaker.FsmEvent onPointerDown;
		public HutongGames.PlayMaker.FsmEvent onPointerUp;
		public HutongGames.PlayMaker.FsmEvent onPointerEnter;
		public HutongGames.PlayMaker.FsmEvent onPointerExit;
		public HutongGames.PlayMaker.FsmEvent onPointerClick;

		/// <summary>
		/// Kept so that OnExit can unsubscribe from the same listener it subscribed to in OnEnter.
		/// </summary>
		EventTriggerListener listener;

		/// <summary>
		/// Only gameObject and onPointerDown are cleared; the other event fields keep their values.
		/// </summary>
		public override void Reset ()
		{
			gameObject = null;
			onPointerDown = null;
		}

		/// <summary>
		/// Finish is never called, so the action keeps listening until the state exits.
		/// </summary>
		public override void OnEnter ()
		{
			GameObject go = gameObject.Value;
			if(go != null) {
				listener = EventTriggerListener.Get(go);
				listener.onDown += OnPointerDown;
				listener.onClick += OnPointerClick;
				listener.onUp += OnPointerUp;
				listener.onEnter += OnPointerEnter;
				listener.onExit += OnPointerExit;
			}
		}

		/// <summary>
		/// Removing the handlers stops events from a past state visit firing transitions later, and
		/// stops repeated visits from adding duplicates.
		/// </summary>
		public override void OnExit ()
		{
			if(listener != null) {
				listener.onDown -= OnPointerDown;
				listener.onClick -= OnPointerClick;
				listener.onUp -= OnPointerUp;
				listener.onEnter -= OnPointerEnter;
				listener.onExit -= OnPointerExit;
			}

			base.OnExit ();
		}

		void OnPointerDown() {
			Fsm.Event(onPointerDown);
		}

		void OnPointerUp() {
			Fsm.Event(onPointerUp);
		}

		void OnPointerEnter() {
			Fsm.Event(onPointerEnter);
		}

		void OnPointerExit() {
			Fsm.Event(onPointerExit);
		}

		void OnPointerClick() {
			Fsm.Event(onPointerClick);
		}
	}
}
