/*
 * Flips a shared audio-on flag when pressed and shows whichever of its two objects matches the
 * flag's current state.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioToggle : MonoBehaviour

{
    public BoolReference IsAudioActive;
    public GameObject AudioOffObject;
    public GameObject AudioOnObject;

	private void Awake()
	{
        // Syncs the images to the flag's stored value before any press.
        UpdateImages();
	}

	public void OnPressed()
    {
        IsAudioActive.Value = !IsAudioActive.Value;
        UpdateImages();
    }

    private void UpdateImages()
    {
        if (AudioOnObject)
        {
            AudioOnObject.SetActive(IsAudioActive);
        }
        if (AudioOffObject)
        {
            AudioOffObject.SetActive(!IsAudioActive);
        }
    }
}
