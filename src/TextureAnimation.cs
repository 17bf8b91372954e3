using UnityEngine;

public class TextureAnimation : MonoBehaviour
{
	public float Speed = 1.0f;

	private float _Time;
	private MeshRenderer _Mesh;

	// Use this for initialization
	void Start ()
	{
		_Mesh = GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// _Time grows without bound; the texture offset wraps when the material tiles.
		_Time += Time.deltaTime * Speed;

		Vector2 vec = new Vector2(0.0f, _Time);
		// Reading .material makes a copy of the material for this renderer, so other objects with
		// it are not moved.
		_Mesh.material.SetTextureOffset("_MainTex", vec);
    }
}
