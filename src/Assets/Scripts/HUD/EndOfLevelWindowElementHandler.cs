/*
 * Writes text into the end-of-level window's labels and dot animation, skipping any that aren't
 * assigned.
 */
using UnityEngine;

public class EndOfLevelWindowElementHandler : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel descLabel;
    public UIDotDotDot descDotDotDotComp;
    public UILabel scoreLabel;

    public void SetTitle(string newText)
    {
        if (null != titleLabel)
        {
            titleLabel.text = newText;
        }
    }

    public void SetDesc(string newText)
    {
        if (null != descLabel)
        {
            descLabel.text = newText;
        }
    }

    public void SetDescDotDotDot(bool newVal)
    {
        if (null != descDotDotDotComp)
        {
            descDotDotDotComp.ShowDotDotDot = newVal;
        }
    }

    public void SetScore(int hazardBonus, int kEarned, int GKEarned)
    {
        if (null != scoreLabel)
        {
            // If none of the three values is positive, the score label is cleared. Otherwise it
            // shows, for example, "Hazard Bonus: 3X" over a line of earned K followed by GK in the
            // GK font, with "(DOUBLER)" added when the kitty doubler is owned.
            if (hazardBonus > 0 || kEarned > 0 || GKEarned > 0)
            {
                string doublerText = string.Empty;
                if (GameStateManager.Singleton.HasKittyDoubler)
                {
                    doublerText = " " + StoreScreenHandler.GKFontHeader + "(DOUBLER)[-]";
                }

                scoreLabel.text = "Hazard Bonus: " + hazardBonus + "X" + doublerText + '\n' +
                    "Earned: " + kEarned + StoreScreenHandler.kSymbol + " " +
                    StoreScreenHandler.GKFontHeader + GKEarned + StoreScreenHandler.GKSymbol + "[-]";
            }
            else
            {
                scoreLabel.text = string.Empty;
            }
        }
    }
}
