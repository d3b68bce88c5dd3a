/*
 * Game-over screen. ShowEvent activates and enables the canvas and, depending on WasHighscore,
 * either shows the highscore panel and hides the hideonhs objects or does the reverse. HideEvent
 * turns the canvas and the panel off.
 */
using UnityEngine;

public class SHIT : MonoBehaviour
{
    public Canvas Canvas;
    public GameEvent ShowEvent;
    public GameEvent HideEvent;
    public BoolReference WasHighscore;
    public GameObject HighscoreUI;
    public GameObject[] hideonhs;

    private void Awake()
    {
        ShowEvent.Event += Show;
        HideEvent.Event += Hide;
    }

    private void OnDestroy()
    {
        ShowEvent.Event -= Show;
        HideEvent.Event -= Hide;
    }

    void Show()
    {
        Canvas.gameObject.SetActive(true);
        Canvas.enabled = true;
        HighscoreUI.SetActive(WasHighscore);
        foreach (var hiddenObject in hideonhs)
        {
            hiddenObject.SetActive(!WasHighscore);
        }

    }

    void Hide()
    {
        // Hide leaves the hideonhs objects as they are; Show sets them again each time it runs.
        Canvas.gameObject.SetActive(false);
        Canvas.enabled = false;
        HighscoreUI.SetActive(false);
    }
}
