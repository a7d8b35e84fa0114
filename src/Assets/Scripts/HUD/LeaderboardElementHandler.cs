/*
 * Writes the final score and personal high score, and picks one of two closing lines depending on
 * whether a new high score was set.
 */
using UnityEngine;

public class LeaderboardElementHandler : MonoBehaviour
{
    public UILabel finalScoreHeader;
    public UILabel finalScoreLabel;
    public UILabel personalHighScoreHeader;
    public UILabel personalHighScoreLabel;
    public UILabel newHighScoreCelebrationLabel;

    public void SetFinalScore(int newScore)
    {
        // Concatenating with string.Empty turns the int into its decimal text, so 1200 becomes
        // "1200".
        finalScoreLabel.text = string.Empty + newScore;
    }

    public void SetPersonalHighScore(int newScore)
    {
        personalHighScoreLabel.text = string.Empty + newScore;
    }

    public void SetHighScoreCelebration(bool isCelebration)
    {
        if (isCelebration)
        {
            // A new personal best gets the celebration line; the else branch gives a consolation
            // line.
            newHighScoreCelebrationLabel.text = "Pleased as she is with a new kitty-saving high," + '\n' 
                + "Jones wonders if she'll need more litterboxes.";
        }
        else
        {
            newHighScoreCelebrationLabel.text = "Though Jones didn't top her personal best, the" + '\n'
                + "kitties all agree that she did a dang good job.";
        }
    }
}
