/*
 * Loads the scene named by loadLevelName on the first frame after the splash appears.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {

    //Setting fields
    public string loadLevelName;

    bool isLoading;
    public SplashScreen me;

    void Awake()
    {
        me = this;
    }


	void Update () {

        // Guards against calling LoadLevel again on every frame while the load is in progress.
        if (!isLoading)
        {
            Application.LoadLevel(me.loadLevelName);
            isLoading = true;
        }
	}
}
