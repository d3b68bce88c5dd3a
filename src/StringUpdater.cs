using UnityEngine;

/// <summary>
/// Rebuilds the text every frame, so changes to shared values show at once.
/// </summary>
public class StringUpdater : StringDisplayer
{
    // Update is called once per frame
    void Update () {
        UpdateText();
    }
}
