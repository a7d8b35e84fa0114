/*
 * Passes text and the dot switch on to the label and the UIDotDotDot, skipping quietly whichever
 * one is unassigned.
 */
using UnityEngine;

public class TextWindowElementHandler : MonoBehaviour
{
    public UILabel textLabel;
    public UIDotDotDot textDotDotDotComp;

    public void SetText(string newText)
    {
        if (null != textLabel)
        {
            textLabel.text = newText;
        }
    }

    public void SetDotDotDot(bool newVal)
    {
        if (null != textDotDotDotComp)
        {
            textDotDotDotComp.ShowDotDotDot = newVal;
        }
    }
}
