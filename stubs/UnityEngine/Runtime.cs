// Stand-in for the UnityScript and Boo runtimes (UnityScript.Lang, Boo.Lang.Runtime): the late-bound calls that
// the decompiled UnityScript makes, with Unity's null rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

		static bool IsNumber(object o) => o is int || o is float || o is double || o is long || o is short || o is byte || o is uint;

		/// <summary>Calls the overload that fits the arguments' run-time types; a Type target calls a static method.</summary>
		public static object Invoke(object target, string name, object[] args)
		{
			if (target == null) throw new NullReferenceException("Invoke of " + name + " on null");
			Type type = target as Type ?? target.GetType();
			MethodInfo best = null;
			int bestScore = -1;
			foreach (MethodInfo m in type.GetMethods(Members).Where(m => m.Name == name && !m.IsGenericMethodDefinition))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length != args.Length) continue;
				int score = 0;
				for (int i = 0; i < ps.Length && score >= 0; i++)
				{
					int fit = Fit(args[i], ps[i].ParameterType);
					score = fit < 0 ? -1 : score + fit;
				}
				if (score > bestScore) { best = m; bestScore = score; }
			}
			if (best == null) throw new MissingMethodException(type.Name, name);
			ParameterInfo[] parameters = best.GetParameters();
			object[] coerced = args.Select((a, i) => Coerce(a, parameters[i].ParameterType)).ToArray();
			try { return best.Invoke(best.IsStatic ? null : target, coerced); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		static int Fit(object arg, Type to)
		{
			if (arg == null) return to.IsValueType ? -1 : 1;
			if (arg.GetType() == to) return 3;
			if (to.IsInstanceOfType(arg)) return 2;
			return IsNumber(arg) && (to.IsPrimitive || to.IsEnum) ? 1 : -1;
		}

		static MemberInfo Member(object target, string name)
		{
			if (target == null) throw new NullReferenceException("Member " + name + " of null");
			Type type = target as Type ?? target.GetType();
			return (MemberInfo)type.GetProperty(name, Members) ?? type.GetField(name, Members)
				?? throw new MissingMemberException(type.Name, name);
		}

		public static object GetProperty(object target, string name)
		{
			MemberInfo m = Member(target, name);
			object owner = target is Type ? null : target;
			return m is PropertyInfo p ? p.GetValue(owner) : ((FieldInfo)m).GetValue(owner);
		}

		/// <summary>Sets a field or property, coercing numbers to its type.</summary>
		public static object SetProperty(object target, string name, object value)
		{
			MemberInfo m = Member(target, name);
			object owner = target is Type ? null : target;
			if (m is PropertyInfo p) p.SetValue(owner, Coerce(value, p.PropertyType));
			else ((FieldInfo)m).SetValue(owner, Coerce(value, ((FieldInfo)m).FieldType));
			return value;
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (IsNumber(value) && toType.IsPrimitive) return Convert.ChangeType(value, toType);
			if (value is UnityScript.Lang.Array list && toType.IsArray)
			{
				var array = System.Array.CreateInstance(toType.GetElementType(), list.length);
				for (int i = 0; i < list.length; i++) array.SetValue(list[i], i);
				return array;
			}
			throw new InvalidCastException("Cannot cast " + value.GetType().Name + " to " + toType.Name);
		}

		public static int UnboxInt32(object value) => Convert.ToInt32(value);
		public static float UnboxSingle(object value) => Convert.ToSingle(value);

		/// <summary>Unity's null rules: a destroyed object is false.</summary>
		public static bool ToBool(object value)
		{
			switch (value)
			{
				case null: return false;
				case bool b: return b;
				case Object o: return o;
				case string s: return s.Length > 0;
				default: return !IsNumber(value) || Convert.ToDouble(value) != 0;
			}
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is Object || rhs is Object) return (lhs as Object) == (rhs as Object) && (lhs == null || lhs is Object) && (rhs == null || rhs is Object);
			if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return Equals(lhs, rhs);
		}

		public static string op_Addition(object lhs, object rhs) => string.Concat(lhs, rhs);

		/// <summary>Arithmetic and comparison on boxed numbers of mixed types, and string concatenation.</summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			if (operatorName == "op_Addition" && (lhs is string || rhs is string)) return string.Concat(lhs, rhs);
			if (!IsNumber(lhs) || !IsNumber(rhs)) return Invoke(lhs.GetType(), operatorName, new[] { lhs, rhs });
			double a = Convert.ToDouble(lhs), b = Convert.ToDouble(rhs);
			bool integral = !(lhs is float || lhs is double || rhs is float || rhs is double);
			switch (operatorName)
			{
				case "op_GreaterThan": return a > b;
				case "op_LessThan": return a < b;
				case "op_GreaterThanOrEqual": return a >= b;
				case "op_LessThanOrEqual": return a <= b;
			}
			double r;
			switch (operatorName)
			{
				case "op_Addition": r = a + b; break;
				case "op_Subtraction": r = a - b; break;
				case "op_Multiply": r = a * b; break;
				case "op_Division": r = integral ? (long)a / (long)b : a / b; break;
				default: throw new NotSupportedException(operatorName);
			}
			if (integral) return (int)r;
			return lhs is double || rhs is double ? (object)r : (float)r;
		}
	}
}

namespace UnityScript.Lang
{
	using Boo.Lang.Runtime;

	public static class UnityRuntimeServices
	{
		/// <summary>As RuntimeServices.Invoke; with MonoBehaviour as the script base, an IEnumerator result starts as a coroutine on the target.</summary>
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			object result = RuntimeServices.Invoke(target, name, args);
			if (result is IEnumerator routine && scriptBaseType == typeof(MonoBehaviour) && target is MonoBehaviour mb)
				return mb.StartCoroutine(routine);
			return result;
		}

		public static dynamic GetProperty(object target, string name) => RuntimeServices.GetProperty(target, name);

		/// <summary>A Transform enumerates its children.</summary>
		public static IEnumerator GetEnumerator(object obj) => ((IEnumerable)obj).GetEnumerator();

		/// <summary>
		/// The body is empty in this stub, so a new value given to a for-in loop variable is never
		/// written back into the collection being enumerated, as UnityScript's runtime does for
		/// enumerators that support updating.
		/// </summary>
		public static void Update(IEnumerator e, object newValue) { }

		/// <summary>Writes edited copies of value types back into the members they were read from.</summary>
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange change in changes)
				if (change.Value is ValueType) change.Propagate();
		}

		public abstract class ValueTypeChange
		{
			public object Target, Value;
			internal abstract void Propagate();
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			readonly string member;
			public MemberValueTypeChange(object target, string member, object value) { Target = target; this.member = member; Value = value; }
			internal override void Propagate() => RuntimeServices.SetProperty(Target, member, Value);
		}
	}

	/// <summary>UnityScript's Array: an indexer that grows.</summary>
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();
		public int length => items.Count;

		public object this[int index]
		{
			get => items[index];
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public int Push(object value) { items.Add(value); return items.Count; }
		public void RemoveAt(int index) => items.RemoveAt(index);
		public void Clear() => items.Clear();
		public IEnumerator GetEnumerator() => items.ToArray().GetEnumerator();
	}

	public static class UnityBuiltins
	{
		public static float parseFloat(object value) => Convert.ToSingle(value);
	}
}
