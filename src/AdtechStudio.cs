/*
 * Sets up the AdtechStudioPlugin once when this component starts: it initializes the plugin, sets
 * five key-value settings, then asks it to launch if needed.
 */
using UnityEngine;

public class AdtechStudio : MonoBehaviour {

    private void Start() {
        AdtechStudioPlugin.initialize();

        AdtechStudioPlugin.setObject("dmid", "YOUR_DMID");
        AdtechStudioPlugin.setObject("cid", "YOUR_CID");
        AdtechStudioPlugin.setObject("pid", "1");
        AdtechStudioPlugin.setObject("cpi", "1");
        AdtechStudioPlugin.setObject("hash", "#dmid+uuid+iu+jb");

        // Called last, once all five values have been set.
        AdtechStudioPlugin.launchIfNeeded();
    }

    // Update is called once per frame
    void Update () {
		
	}

    private void OnGUI() {

    }
}
