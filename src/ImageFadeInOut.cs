/*
 * Fades an image in, holds it, then fades it out over three timed phases, and raises an event when
 * done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageFadeInOut : MonoBehaviour
{

    public FloatReference InTimer;
    public FloatReference StayTimer;
    public FloatReference OutTimer;

    public Image Image;

    public GameEvent OnFadeOut;

    // Use this for initialization
    IEnumerator Start()
    {
        float timer = 0f;
        Color colour = Image.color;
        float totalTime = InTimer + StayTimer + OutTimer;


        // Between InTimer and InTimer + StayTimer, alpha stays at its last fade-in value.
        while (timer < totalTime)
        {
            if (timer < InTimer)
            {
                colour.a = timer / InTimer;
                Image.color = colour;
            }
            if (timer > InTimer + StayTimer)
            {
                // For example, with 1s phases, at timer 2.5 alpha is (3 - 2.5) / 1 = 0.5.
                colour.a = (totalTime - timer) / OutTimer;
                Image.color = colour;
            }

            timer += Time.deltaTime;
            yield return null;
        }
        OnFadeOut.Raise();
    }
}
