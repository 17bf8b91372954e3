/*
 * Performs app start-up: it caps the frame rate at 30, starts the tracking SDKs and makes sure the
 * thumbnail directory exists, then loads the "top" scene from the first Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

using IgaworksUnityAOS;

/**
 * @brief アプリ起動最初の処理
 * @note  事前に設定しておく処理
 *        静的フィールドで持つ場合とシングルトンで持つ場合は問題なし
 *        動的にアタッチしないといけないのはシングルトンで持つ場合のみ
 *
 * @warning Start()でのシーン遷移は不可。Update()でやること。
 *          AdstirではUpdateまで待たないと初期化されない。
 */
public class Init : MonoBehaviour
{
	void Start()
	{
		Application.targetFrameRate = 30;

		Partytrack.start(Define.PARTY_TRACK_ID, Define.PARTY_TRACK_KEY);

		/// IGAWorks SDK
		IgaworksUnityPluginAOS.InitPlugin();
		IgaworksUnityPluginAOS.Common.startApplication();
		IgaworksUnityPluginAOS.Common.startSession();

		if (!Directory.Exists(Define.DIC_THUMBNAIL)) {
			Directory.CreateDirectory(Define.DIC_THUMBNAIL);
		}
	}

	void Update()
	{
		SceneManager.LoadScene("top");
	}
}
