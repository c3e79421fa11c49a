// Stand-in for PlayMaker (HutongGames.PlayMaker): the editor attributes on actions and their fields (no effect here).
using System;

namespace HutongGames.PlayMaker
{
	public enum UIHint { Variable, Tag }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		/// <summary>
		/// Drops the category, unlike PlayMaker, whose attribute keeps it as a property.
		/// </summary>
		public ActionCategoryAttribute(string category) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public UIHintAttribute(UIHint hint) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ObjectTypeAttribute : Attribute
	{
		public ObjectTypeAttribute(Type type) { }
	}
}
