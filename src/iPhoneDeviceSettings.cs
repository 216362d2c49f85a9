/*
 * On load, turns off autorotation to every orientation and keeps the device screen from dimming or
 * sleeping.
 */
using UnityEngine;

public class iPhoneDeviceSettings : MonoBehaviour {
	
	public void Awake () {
 		Screen.autorotateToPortrait = false;
 		Screen.autorotateToPortraitUpsideDown = false;
 		Screen.autorotateToLandscapeLeft = false;
 		Screen.autorotateToLandscapeRight = false;
 		Screen.sleepTimeout = SleepTimeout.NeverSleep;
 	}
}
