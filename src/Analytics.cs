using Facebook.Unity;
using UnityEngine;

public class Analytics : MonoBehaviour
{
	// Awake function from Unity's MonoBehavior
	void Awake()
	{
		if (Application.platform == RuntimePlatform.WebGLPlayer)
		{
			// The WebGL platform will emulate the target frame rate, so we force target framerate to 60.
			// This matches most displays and prevents the window from freezing
			Application.targetFrameRate = 60;
		}

		// Initialize the Facebook SDK
		FB.Init(FBInitCallback);
	}

	void FBInitCallback()
	{
		if (FB.IsInitialized)
		{
			// Activation is sent only after a successful init; reaching this callback does not by
			// itself mean the SDK is ready.
			FB.ActivateApp();
		}
	}

	public void OnApplicationPause(bool paused)
	{
		// Only a resume counts as an activation; a pause sends nothing, and before init nothing is
		// sent.
		if (!paused)
		{
			// Unpausing signal an app activation App Event
			if (FB.IsInitialized)
			{
				FB.ActivateApp();
			}
		}
	}
}
