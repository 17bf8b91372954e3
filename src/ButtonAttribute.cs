/*
 * Marks a field with a method name, a button label and optional arguments for that call; a field
 * can carry several, since AllowMultiple is true.
 */
using System;
using UnityEngine;

/// <summary>
/// Inspectorにボタンを作成する属性
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public sealed class ButtonAttribute : PropertyAttribute
{
	public ButtonAttribute(string function, string name, params object[] parameters)
	{
		Function = function;
		Name = name;
		Parameters = parameters;
	}

	public string Function { get; private set; }
	public string Name { get; private set; }
	public object[] Parameters { get; private set; }
}
