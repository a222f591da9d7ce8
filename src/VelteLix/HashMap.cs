/*
 * Thin wrapper over a Hashtable with lookups that tolerate a null key.
 */
using System.Collections;

namespace VelteLix
{
	/// <summary>
	/// 键值表，get 没有这个键时返回 null。
	/// </summary>
	public class HashMap
	{
		private Hashtable _table = new Hashtable();

		public object get(object key)
		{
			return key == null ? null : _table[key];
		}

		public void put(object key, object value)
		{
			_table[key] = value;
		}

		public bool contains(object key)
		{
			return key != null && _table.ContainsKey(key);
		}

		/// <summary>
		/// Returns a copy of the keys, so callers can put while looping over it.
		/// </summary>
		public ArrayList getKeyList()
		{
			return new ArrayList(_table.Keys);
		}
	}
}
