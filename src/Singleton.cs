/*
 * Lazy singleton base class: Instance caches the first T found in the scene, and Destroy clears
 * that cache so the next access searches again.
 */
using UnityEngine;

/// <summary>
/// シングルトン クラス　
/// </summary>
public class Singleton<T> : MonoBehaviour where T: UnityEngine.MonoBehaviour
{
	private static T instance;
	public static T Instance
	{
		get
		{
			if ( instance == null ) {
				instance = ( T )GameObject.FindObjectOfType( typeof( T ) );
			}
			return instance;
		}
	}

	public void Destroy()
	{
		instance = null;
	}
}
