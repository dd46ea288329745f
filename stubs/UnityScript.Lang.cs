// Stands in for the UnityScript runtime (UnityScript.Lang.dll): its untyped, growable Array.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		private List<object> items = new List<object>();

		public Array()
		{
		}

		public Array(params object[] values)
		{
			items.AddRange(values);
		}

		public int length { get { return items.Count; } }

		// Setting past the end grows the array, as in JavaScript; index == length appends.
		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		public void Clear()
		{
			items.Clear();
		}

		public Array Splice(int start, int deleteCount, params object[] values)
		{
			Array removed = new Array(items.GetRange(start, deleteCount).ToArray());
			items.RemoveRange(start, deleteCount);
			items.InsertRange(start, values);
			return removed;
		}
	}
}
