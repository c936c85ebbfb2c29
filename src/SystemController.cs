/*
 * Applies display and input settings once at start: full screen at the last listed resolution when
 * requested outside the web player, cursor visibility and lock, and whether the game keeps running
 * in the background.
 */
using UnityEngine;

[System.Serializable]
public class SystemController : MonoBehaviour {

	public bool ifFullScreen;
	public bool ifShowCursor;
	public bool ifLockCursor;

	public bool ifRunInBackground;

	// Use this for initialization

	public SystemController() {
		ifShowCursor = true;	
	}
	public virtual void Start () {
		if(ifFullScreen&&!Application.isWebPlayer)Screen.SetResolution(Screen.resolutions[Screen.resolutions.Length-1].width,Screen.resolutions[Screen.resolutions.Length-1].height,ifFullScreen);

		Screen.showCursor=ifShowCursor;

		Screen.lockCursor=ifLockCursor;
		//default false
		Application.runInBackground=ifRunInBackground;
	
	}
}
