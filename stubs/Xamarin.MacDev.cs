/*
 * Stand-in for the property-list library: a dictionary of string keys and typed values, where
 * TryGetValue<T> finds a key only when its value is of type T.
 */
using System.Collections.Generic;

namespace Xamarin.MacDev
{
	public abstract class PObject
	{
	}

	public class PString : PObject
	{
		public string Value { get; private set; }

		public PString (string value)
		{
			Value = value;
		}
	}

	public class PDictionary : Dictionary<string, PObject>
	{
		public bool TryGetValue<T> (string key, out T value) where T : PObject
		{
			PObject obj;
			value = base.TryGetValue (key, out obj) ? obj as T : null;
			return value != null;
		}
	}
}
