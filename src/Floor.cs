using UnityEngine;

public class Floor : MonoBehaviour {
    /// <summary>
    /// ギミック非配置：床
    /// </summary>
    public GameObject Upper;

    /// <summary>
    /// ギミック非配置：巻き取り床
    /// </summary>
    public GameObject Lower;



    #region ライフサイクル

    // Use this for initialization
    void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
	#endregion

    /// <summary>
    /// ギミックを床に配置した事を受け取る
    /// </summary>
    /// <param name="put">配置有無</param>
    public void OnPutParts(bool put)
    {
        // Hides the plain floor top while a part sits on the tile and shows it again when the part
        // is removed. Tiles without an Upper are ignored.
        if (Upper != null) {
            Upper.SetActive(!put);
        }
    }
}
