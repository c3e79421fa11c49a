namespace SimpleJson.Reflection
{
	// The cache of the project's SimpleJson copy that MemberMapLoader fills: only the member map type is named.
	public class CacheResolver
	{
		public class MemberMap
		{
		}
	}
}
