// Stand-in for PlayMaker (HutongGames.PlayMaker): the variable holders actions take as fields, each with its Value
// and made from a plain value by assignment.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// Only a plain Value field here; PlayMaker's variable classes also carry a name and can point
	/// at an FSM variable.
	/// </summary>
	public class FsmBool
	{
		public bool Value;
		public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
	}

	public class FsmInt
	{
		public int Value;
		public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
	}

	public class FsmFloat
	{
		public float Value;
		public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
	}

	public class FsmString
	{
		public string Value;
		public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
	}

	public class FsmVector2
	{
		public Vector2 Value;
		public static implicit operator FsmVector2(Vector2 value) { return new FsmVector2 { Value = value }; }
	}

	public class FsmGameObject
	{
		public GameObject Value;
		public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject { Value = value }; }
	}

	public class FsmObject
	{
		public Object Value;
		public static implicit operator FsmObject(Object value) { return new FsmObject { Value = value }; }
	}
}
