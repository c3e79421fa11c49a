/*
 * Wraps a Dictionary whose Add takes a lock and ignores a key that is already present, keeping its
 * first value. Lookups, the indexer and enumeration read the dictionary without taking the lock.
 */
using System.Collections.Generic;

namespace SimpleJson.Reflection
{
	public class SafeDictionary<TKey, TValue>
	{
		private readonly object _padlock = new object();
		private readonly Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();

		public bool TryGetValue(TKey key, out TValue value)
		{
			return _dictionary.TryGetValue(key, out value);
		}

		public TValue this[TKey key]
		{
			get
			{
				return _dictionary[key];
			}
		}

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			return _dictionary.GetEnumerator();
		}

		public void Add(TKey key, TValue value)
		{
			lock (_padlock)
			{
				if(_dictionary.ContainsKey(key) == false)
					_dictionary.Add(key, value);
			}
		}
	}
}
