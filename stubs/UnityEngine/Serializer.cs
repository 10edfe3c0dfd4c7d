// Engine stand-in (UnityEngine): what Unity's serializer does to a script's fields: the defaults a scene object starts
// with, and the copy that Instantiate makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// The required type is ignored, so adding the component doesn't add it too, as Unity does.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }

	internal static class Serializer
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly engine = typeof(Object).Assembly;

		static IEnumerable<FieldInfo> SerializedFields(Type type, Type stopAt)
		{
			for (Type t = type; t != null && t != stopAt; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
				&& !(t.Namespace ?? string.Empty).StartsWith("System") && t.GetConstructor(Type.EmptyTypes) != null;
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		/// <summary>A null string becomes "", a null array or list an empty one, a null [Serializable] class a new instance.</summary>
		internal static void ApplyDefaults(MonoBehaviour mb) { Fill(mb, mb.GetType(), typeof(MonoBehaviour), 0); }

		static void Fill(object target, Type type, Type stopAt, int depth)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in SerializedFields(type, stopAt))
			{
				Type ft = f.FieldType;
				object v = f.GetValue(target);
				if (v == null)
				{
					if (ft == typeof(string)) v = string.Empty;
					else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (IsList(ft)) v = Activator.CreateInstance(ft);
					else if (IsSerializableClass(ft)) v = Activator.CreateInstance(ft);
					if (v != null) f.SetValue(target, v);
				}
				if (v != null && IsSerializableClass(ft)) Fill(v, ft, typeof(object), depth + 1);
			}
		}

		/// <summary>Copies a component's state into its clone, pointing references inside the copied tree at their copies.</summary>
		internal static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			Type type = source.GetType();
			if (source is MonoBehaviour)
			{
				foreach (FieldInfo f in SerializedFields(type, typeof(MonoBehaviour)))
					f.SetValue(copy, DeepCopy(f.GetValue(source), map, 0));
				return;
			}
			for (Type t = type; t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					f.SetValue(copy, Remap(f.GetValue(source), map));
			copy.OnCloned();
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object mapped;
			if (o != null && map.TryGetValue(o, out mapped)) return mapped;
			return v;
		}

		static object DeepCopy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) return Remap(v, map);
			Type t = v.GetType();
			if (t.IsArray)
			{
				var a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(DeepCopy(a.GetValue(i), map, depth), i);
				return copy;
			}
			if (IsList(t))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) list.Add(DeepCopy(item, map, depth));
				return list;
			}
			// The copy takes the value's runtime type and all its fields, while Unity copies by
			// the field's declared type, so a subclass instance doesn't survive there.
			if (IsSerializableClass(t) && depth < 7)
			{
				object copy = Activator.CreateInstance(t);
				foreach (FieldInfo f in SerializedFields(t, typeof(object)))
					f.SetValue(copy, DeepCopy(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}
	}
}
