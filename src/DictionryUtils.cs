/*
 * Extension methods on IDictionary. The writers return the same dictionary, so calls can be
 * chained. The readers return a caller-given default when the key is absent or the stored value
 * cannot be converted. The typed getters check the value's runtime type through object, so they
 * work for any TValue.
 */
using System.Collections.Generic;

public static class DictionryUtils
{
	public static IDictionary<TKey, TValue> TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value)
	{
		// An existing value is kept; only a missing key is added.
		if (!dict.ContainsKey(key))
		{
			dict.Add(key, value);
		}
		return dict;
	}

	public static IDictionary<TKey, TValue> AddOrPeplace<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value)
	{
		dict[key] = value;
		return dict;
	}

	public static TValue GetValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue defaultValue)
	{
		if (!dict.ContainsKey(key))
		{
			return defaultValue;
		}
		return dict[key];
	}

	public static IDictionary<TKey, TValue> AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dict, IEnumerable<KeyValuePair<TKey, TValue>> values, bool replaceExisted)
	{
		foreach (KeyValuePair<TKey, TValue> value in values)
		{
			// With replaceExisted false, the first value seen for a key wins: either an existing
			// entry, or the first of duplicate keys within values.
			if (!dict.ContainsKey(value.Key) || replaceExisted)
			{
				dict[value.Key] = value.Value;
			}
		}
		return dict;
	}

	public static string GetStringt<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, string defaultValue = "")
	{
		if (dict.ContainsKey(key))
		{
			object obj = dict[key];
			if (obj is string)
			{
				return (string)obj;
			}
			// A stored null falls through to defaultValue rather than returning null.
			if (obj != null)
			{
				return obj.ToString();
			}
		}
		return defaultValue;
	}

	public static int GetInt<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, int defaultValue = 0)
	{
		if (dict.ContainsKey(key))
		{
			object obj = dict[key];
			// A double is truncated toward zero, so 2.9 gives 2. A value stored as int is neither
			// double nor string, so it falls through to defaultValue.
			if (obj is double)
			{
				return (int)(double)obj;
			}
			if (obj is string && int.TryParse((string)obj, out int result))
			{
				return result;
			}
		}
		return defaultValue;
	}

	public static bool GetBool<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, bool defaultValue = false)
	{
		if (dict.ContainsKey(key))
		{
			object obj = dict[key];
			if (obj is bool)
			{
				return (bool)obj;
			}
			// bool.TryParse ignores case, so "True" and "false" both parse.
			if (obj is string && bool.TryParse((string)obj, out bool result))
			{
				return result;
			}
		}
		return defaultValue;
	}

	public static float GetFloat<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, float defaultValue = 0f)
	{
		if (dict.ContainsKey(key))
		{
			object obj = dict[key];
			if (obj is double)
			{
				return (float)(double)obj;
			}
			if (obj is string && float.TryParse((string)obj, out float result))
			{
				return result;
			}
		}
		return defaultValue;
	}
}
