/*
 * On the player's entry, runs the base handling and then loads sceneToLoad, unless that name is
 * empty.
 */
using UnityEngine;

public class FadeToSceneLoadRegion : PlayerSensitiveRegion
{
    public string sceneToLoad = string.Empty;

    public override void OnPlayerEnter(SideScrollingRunnerPlayerAI enteringPlayerAIComp)
    {
        base.OnPlayerEnter(enteringPlayerAIComp);

        if (sceneToLoad.Length > 0)
        {
            Application.LoadLevel(sceneToLoad);
        }
    }
}
