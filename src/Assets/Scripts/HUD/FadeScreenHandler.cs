/*
 * Destroys the GameObject this component is on when FadeInFinished is invoked.
 */
using UnityEngine;

public class FadeScreenHandler : MonoBehaviour
{
    public TweenColor colorTween;

    public void FadeInFinished()
    {
        Object.Destroy(gameObject);
    }
}
