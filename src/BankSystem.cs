/*
 * Keeps a persistent coin total: each value raised on ScoreEvent is added to CurrentBank and
 * written to PlayerPrefs, and the saved total is restored when the asset enables.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "New Static/System/Bank")]
public class BankSystem : ScriptableSingleton<BankSystem>
{
    public const string BANK_KEY = "bank_key";
    public IntReference CurrentBank;
    public IntEvent ScoreEvent;

    protected override void OnEnable()
    {
        base.OnEnable();
        ScoreEvent.Event += Score;
        // Taking the larger of the saved and in-memory values keeps a bank that is already ahead
        // of the save from being lowered.
        CurrentBank.Value = Mathf.Max(PlayerPrefs.GetInt(BANK_KEY, 0), CurrentBank.Value);
    }

    private void OnDisable()
    {
        // This calls an empty base method.
        base.OnDisable();
        ScoreEvent.Event -= Score;
    }

    void Score(int points)
    {
        CurrentBank.Value += points;
        PlayerPrefs.SetInt(BANK_KEY, CurrentBank);
    }
}
