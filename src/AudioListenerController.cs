/*
 * Each frame copies the shared volume and pause values onto Unity's global AudioListener.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioListenerController : MonoBehaviour {

    public FloatReference Volume;
    public BoolReference IsPaused;

    private void Update()
    {
        AudioListener.volume = Volume;
        AudioListener.pause = IsPaused;
    }
}
