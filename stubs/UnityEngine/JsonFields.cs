// Stand-in for Unity's serializer reading an asset: JSON values set onto the public fields of the
// object, nested serializable classes made without their constructors, enums by name or number.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	internal static class JsonFields
	{
		public static void Read(object target, string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) {
				Fill(target, doc.RootElement);
			}
		}

		private static void Fill(object target, JsonElement e)
		{
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (e.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(target, Value(f.FieldType, v));
			}
		}

		private static object Value(Type t, JsonElement e)
		{
			if (e.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return e.GetString();
			if (t == typeof(bool)) return e.GetBoolean();
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
			if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t);
			if (t.IsArray) {
				Array a = Array.CreateInstance(t.GetElementType(), e.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in e.EnumerateArray()) a.SetValue(Value(t.GetElementType(), item), i++);
				return a;
			}
			if (typeof(IList).IsAssignableFrom(t)) {
				var list = (IList)Activator.CreateInstance(t);
				foreach (JsonElement item in e.EnumerateArray()) list.Add(Value(t.GetGenericArguments()[0], item));
				return list;
			}
			object obj = RuntimeHelpers.GetUninitializedObject(t);
			Fill(obj, e);
			return obj;
		}
	}
}
