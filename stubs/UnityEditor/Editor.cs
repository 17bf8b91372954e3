// Stand-in for the Unity Editor's Inspector: just what a property drawer needs. The host (the
// Player's `inspector` command) plays the Editor's part: it draws each [Button] field through the
// drawer that CustomPropertyDrawer names, with GUI.Button answering true for the label it clicks.
using System;
using UnityEngine;

namespace UnityEditor
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CustomPropertyDrawer : Attribute
	{
		public Type Type { get; private set; }
		public CustomPropertyDrawer(Type type) { Type = type; }
	}

	public abstract class PropertyDrawer
	{
		public PropertyAttribute attribute { get; internal set; }
		public abstract void OnGUI(Rect position, SerializedProperty property, GUIContent label);

		/// <summary>Host: draws one field of target with this drawer.</summary>
		public void Draw(PropertyAttribute attr, UnityEngine.Object target, string field)
		{
			attribute = attr;
			OnGUI(new Rect(0, 0, 300, 20), new SerializedProperty(new SerializedObject(target)), new GUIContent(field));
		}
	}

	public class SerializedObject
	{
		public UnityEngine.Object targetObject { get; private set; }
		public SerializedObject(UnityEngine.Object target) { targetObject = target; }
	}

	public class SerializedProperty
	{
		public SerializedObject serializedObject { get; private set; }
		internal SerializedProperty(SerializedObject owner) { serializedObject = owner; }
	}
}

namespace UnityEngine
{
	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}
}
