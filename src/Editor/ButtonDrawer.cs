/*
 * Draws a field marked with the button attribute as a button labelled with its Name. When that
 * button is clicked, it calls the method named by Function on the drawn object by reflection,
 * passing Parameters.
 */
using System.Reflection;
using UnityEditor;
using UnityEngine;

/// <summary>
/// Inspectorで ButtonAttribute の付いたフィールドをボタンとして描画する
/// </summary>
[CustomPropertyDrawer( typeof( ButtonAttribute ) )]
public class ButtonDrawer : PropertyDrawer
{
	//---------------------------------------------
	//	描画
	//---------------------------------------------
	public override void OnGUI( Rect position, SerializedProperty property, GUIContent label )
	{
		ButtonAttribute button = ( ButtonAttribute )attribute;

		if ( GUI.Button( position, button.Name ) ) {
			// Private methods such as SaveManager.Reset are called too.
			object target = property.serializedObject.targetObject;
			MethodInfo method = target.GetType().GetMethod( button.Function, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			method.Invoke( target, button.Parameters );
		}
	}
}
