using System.Collections.Generic;
using UnityEngine;

// Loads assets from Resources by name, keeping those asked to be kept.
public static class DynamicResources
{
	private static Dictionary<string, Object> s_Kept = new Dictionary<string, Object>();

	public static T Load<T>(string name, bool keep = false) where T : Object
	{
		Object kept;
		if (s_Kept.TryGetValue(name, out kept) && kept is T)
		{
			return (T)kept;
		}
		T asset = Resources.Load<T>(name);
		if (keep && asset != null)
		{
			s_Kept[name] = asset;
		}
		return asset;
	}
}
