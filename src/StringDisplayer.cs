/*
 * Shows a string in a UI text, filling {0}, {1} and so on from the given variables when there are
 * any.
 */
using UnityEngine;
using UnityEngine.UI;

public class StringDisplayer : MonoBehaviour {

    public Text DisplayText;
    public FormattableObject[] FormatVariables;
    public StringReference String;

    // Use this for initialization
    void Start () {
        UpdateText();
	}

    public void SetText(string text)
    {
        String.Value = text;
        UpdateText();
    }

    public void SetFormatVariables(params FormattableObject[] variables)
    {
        FormatVariables = variables;
        UpdateText();
    }

    public void UpdateText()
    {
        if (FormatVariables == null || FormatVariables.Length <= 0)
        {
            DisplayText.text = String;
        } else
        {
            // Each variable formats itself through IFormattable, so a placeholder like {0:F1}
            // passes its format string on to the value.
            DisplayText.text = string.Format(String, FormatVariables);
        }
    }
}
