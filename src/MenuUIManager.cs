/*
 * Hides the menu canvas and raises HideEvent when play is pressed, and shows the canvas again when
 * ShowEvent fires.
 */
using UnityEngine;


public class MenuUIManager : MonoBehaviour
{
    public GameEvent HideEvent;
    public GameEvent ShowEvent;
    public Canvas Canvas;

    public void OnPlayPressed()
    {
        Canvas.enabled = false;
        HideEvent.Raise();
    }

    void Awake()
    {
        // The subscription is tied to the object's lifetime, not to the canvas, so the menu still
        // reacts while its canvas is disabled.
        ShowEvent.Event += HandleReturnToMenu;
    }

    private void OnDestroy()
    {
        ShowEvent.Event -= HandleReturnToMenu;
    }

    private void HandleReturnToMenu()
    {
        Canvas.enabled = true;
    }
}
