/*
 * Subclasses override OnPlayerEnter and OnPlayerExit. The trigger handlers call them only for
 * colliders whose own object carries a SideScrollingRunnerPlayerAI and ignore all other colliders.
 */
using UnityEngine;

// Turns the player's entering and leaving its trigger into OnPlayerEnter and OnPlayerExit.
public class PlayerSensitiveRegion : MonoBehaviour
{
    /// <summary>
    /// Empty on purpose, as a base that subclasses may override.
    /// </summary>
    public virtual void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        // GetComponent searches only the collider's own object, not its parents.
        SideScrollingRunnerPlayerAI playerAIComp = other.GetComponent<SideScrollingRunnerPlayerAI>();
        if (playerAIComp != null)
        {
            OnPlayerEnter(playerAIComp);
        }
    }

    void OnTriggerExit(Collider other)
    {
        SideScrollingRunnerPlayerAI playerAIComp = other.GetComponent<SideScrollingRunnerPlayerAI>();
        if (playerAIComp != null)
        {
            OnPlayerExit(playerAIComp);
        }
    }

    public virtual void OnPlayerEnter(SideScrollingRunnerPlayerAI enteringPlayerAIComp)
    {
    }

    public virtual void OnPlayerExit(SideScrollingRunnerPlayerAI exitingPlayerAIComp)
    {
    }
}
