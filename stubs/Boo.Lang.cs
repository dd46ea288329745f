// Stands in for the Boo runtime (Boo.Lang.dll) that the decompiled scripts call: generators, Hash, RuntimeServices.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}

	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		protected T _current;
		protected int _state;

		public T Current { get { return _current; } }

		object IEnumerator.Current { get { return _current; } }

		public abstract bool MoveNext();

		public void Reset()
		{
			throw new NotSupportedException();
		}

		public void Dispose()
		{
		}

		protected bool Yield(int state, T value)
		{
			_state = state;
			_current = value;
			return true;
		}

		protected bool YieldDefault(int state)
		{
			_state = state;
			_current = default(T);
			return true;
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value);
		}

		public static float UnboxSingle(object value)
		{
			return Convert.ToSingle(value);
		}

		// As Boo: the value itself when it already fits, else a conversion operator of either type, else Convert.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			foreach (Type t in new Type[] { value.GetType(), toType })
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
					if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == toType && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
						return m.Invoke(null, new object[] { value });
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType);
			return value;
		}
	}
}
