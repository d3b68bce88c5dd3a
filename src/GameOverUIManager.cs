/*
 * Shows the game-over canvas on ShowEvent and hides it on HideEvent, turning on the highscore
 * panel only when WasHighscore is set.
 */
using UnityEngine;

public class GameOverUIManager : MonoBehaviour
{
    public Canvas Canvas;
    public GameEvent ShowEvent;
    public GameEvent HideEvent;
    public BoolReference WasHighscore;
    public GameObject HighscoreUI;

    private void Awake()
    {
        ShowEvent.Event += Show;
        HideEvent.Event += Hide;
    }

    private void OnDestroy()
    {
        // The event assets outlive this object, so the handlers are removed here to stop calls
        // into a destroyed component.
        ShowEvent.Event -= Show;
        HideEvent.Event -= Hide;
    }

    void Show()
    {
        Canvas.enabled = true;
        HighscoreUI.SetActive(WasHighscore);
    }

    void Hide()
    {
        Canvas.enabled = false;
        HighscoreUI.SetActive(false);
    }
}
