/*
 * When switched on, takes the label's text as the base and, every 0.3 s, rewrites the label as the
 * base plus one, two or three dots. If other code changes the label in the meantime, Update adopts
 * that text as the new base. Switching off restores the base only if the label still shows this
 * component's last text.
 */
using UnityEngine;

// Animates "." ".." "..." after its label's text while it is on.
public class UIDotDotDot : MonoBehaviour
{
    public const float TimePerDot = 0.3f;

    public UILabel label;

    private bool showDotDotDot = false;
    private string baseText = string.Empty;
    private string shownText = string.Empty;
    private float dotTimer = 0f;
    private int dotCount = 0;

    public bool ShowDotDotDot
    {
        get { return showDotDotDot; }
        set
        {
            if (showDotDotDot == value)
            {
                return;
            }

            showDotDotDot = value;
            if (showDotDotDot)
            {
                baseText = label.text;
                shownText = baseText;
                dotTimer = 0f;
                dotCount = 0;
            }
            else if (label.text == shownText)
            {
                label.text = baseText;
            }
        }
    }

    void Update()
    {
        if (!showDotDotDot)
        {
            return;
        }

        if (label.text != shownText)
        {
            baseText = label.text;
        }

        dotTimer += Time.deltaTime;
        if (dotTimer >= TimePerDot)
        {
            dotTimer = 0f;
            // The count cycles 1, 2, 3, 1; from 3, 3 % 3 + 1 gives 1.
            dotCount = dotCount % 3 + 1;
            shownText = baseText + new string('.', dotCount);
            label.text = shownText;
        }
    }
}
