/*
 * Plays Idle whenever the object is enabled, and Celebration or Sad on request, on this object's
 * Animation, which is looked up at each call; without one, nothing plays.
 */
using UnityEngine;

public class IdlingKittyAnimation : MonoBehaviour
{
    void OnEnable()
    {
        PlayAnimation("Idle");
    }

    public void KittyCelebration()
    {
        PlayAnimation("Celebration");
    }

    public void KittySad()
    {
        PlayAnimation("Sad");
    }

    private void PlayAnimation(string animationName)
    {
        Animation kittyAnim = gameObject.GetComponent<Animation>();
        if (kittyAnim != null)
        {
            kittyAnim.Play(animationName);
        }
    }
}
