/*
 * Drives an XP bar. At game over the run's points become pending XP, and Update feeds that XP into
 * CurrentXP at LerpSpeed per second, saving it as it goes. XPLevels holds ascending thresholds;
 * the slider spans from the current level's threshold to the next one, and crossing the top raises
 * OnLevelUp and recomputes the level numbers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ProgressionWidget : MonoBehaviour
{
    public FloatReference CurrentXP;
    public FloatReference NextXPRequirement;

    public IntReference CurrentXPLevel;
    public IntReference NextXPLevel;

    public List<FloatReference> XPLevels;
    public FloatReference InfiniteScale;

    public FloatReference LerpSpeed;

    public FloatReference AmountToGive;
    public FloatReference XPPerScore;

    public IntReference Points;

    public Slider fillSlider;
    public StringDisplayer CurrentLevelText;
    public StringDisplayer NextLevelText;

    public GameEvent GameOverEvent;
    public GameEvent OnLevelUp;

    bool isLerping;

    private void Awake()
    {
        GameOverEvent.Event += GiveXP;
    }

    private void OnDestroy()
    {
        GameOverEvent.Event -= GiveXP;
    }

    void GiveXP()
    {
        AmountToGive.Value += Points * XPPerScore;
    }

    private void Start()
    {
        // Restores the saved XP before the levels and the bar are derived from it.
        CurrentXP.Value = PlayerPrefs.GetFloat("xppppp", 0);
        UpdateLevelNumbers();
        UpdateProgressionBar();

        CurrentLevelText.SetFormatVariables(CurrentXPLevel);
        NextLevelText.SetFormatVariables(NextXPLevel);
    }

    private void Update()
    {
        if (AmountToGive != 0)
        {
            // The clamp keeps a step from overshooting the remaining amount; for example,
            // LerpSpeed 50 at deltaTime 0.02 gives 1, but with only 0.4 left just 0.4 moves.
            var amountToAdd = Mathf.Clamp(LerpSpeed * Time.deltaTime, -AmountToGive, AmountToGive);
            AmountToGive.Value -= amountToAdd;
            CurrentXP.Value += amountToAdd;
            UpdateProgressionBar();
            PlayerPrefs.SetFloat("xppppp", CurrentXP.Value);
        }
    }

    void UpdateLevelNumbers()
    {
        CurrentXPLevel.Value = GetLevel(CurrentXP);
        NextXPLevel.Value = CurrentXPLevel + 1;
        CurrentLevelText.UpdateText();
        NextLevelText.UpdateText();
    }

    void UpdateProgressionBar()
    {
        fillSlider.minValue = XPLevels[CurrentXPLevel];
        fillSlider.maxValue = XPLevels[NextXPLevel];
        fillSlider.value = CurrentXP;
        NextXPRequirement.Value = fillSlider.maxValue;

        // Level numbers are recomputed only after XP passes the top of the current range.
        if (CurrentXP > fillSlider.maxValue)
        {
            OnLevelUp.Raise();
            UpdateLevelNumbers();
        }
    }

    int GetLevel(float xp)
    {
        // Picks the highest threshold not above xp; for example, thresholds 0, 100 and 250 with xp
        // 120 give level 1, so the bar spans 100 to 250.
        var lastLevel = XPLevels.Where(x => x.Value <= xp).Last();
        if (lastLevel != null)
        {
            var index = XPLevels.IndexOf(lastLevel);
            // At the final threshold there is no next level to show, so the widget destroys itself
            // and reports 0.
            if (index != XPLevels.Count - 1)
            {
                return index;
            }
        }
        Destroy(gameObject);
        return 0;
    }
}
