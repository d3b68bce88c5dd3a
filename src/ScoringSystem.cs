/*
 * Tracks the run's points and the persistent high score: ScoreEvent values add to CurrentPoints,
 * ResetScoreEvent zeroes them, and any total above the high score is saved to PlayerPrefs. When
 * BankSystem listens to the same event asset, the same points also feed the bank.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "New Static/Manager/ScoreManager")]
public class ScoringSystem : ScriptableSingleton<ScoringSystem>
{
    public const string HIGHSCORE_KEY = "highscore_key";

    public IntReference CurrentPoints;
    public IntReference HighScore;
    public BoolReference WasHighscore;

    public IntEvent ScoreEvent;
    public GameEvent ResetScoreEvent;
    public GameEvent OnNewHighScore;

    protected override void OnEnable()
    {
        base.OnEnable();
        ScoreEvent.Event += Score;
        ResetScoreEvent.Event += ResetScore;

        if (HighScore != null)
        {
            HighScore.Value = PlayerPrefs.GetInt(HIGHSCORE_KEY, 0);
        }
    }

    private void OnDisable()
    {
        ScoreEvent.Event -= Score;
        ResetScoreEvent.Event -= ResetScore;
    }

    void ResetScore()
    {
        CurrentPoints.Value = 0;
        WasHighscore.Value = false;
    }

    public void Score(int points)
    {
        CurrentPoints.Value += points;
        if (CurrentPoints > HighScore)
        {
            HighScore.Value = CurrentPoints;
            PlayerPrefs.SetInt(HIGHSCORE_KEY, HighScore);
            // A zero high score raises nothing. Otherwise OnNewHighScore fires on every scoring
            // step that beats the record; for example, scores of 5 then 3 over an old best of 4
            // raise it twice.
            if (HighScore.Value > 0)
            {
                OnNewHighScore.Raise();
                WasHighscore.Value = true;
            }
        }
    }
}
