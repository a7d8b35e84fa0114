/*
 * A click starts a 0.15 s countdown; when it runs out, functionName is sent to target, or to this
 * object when target is unset.
 */
using UnityEngine;

// A button that sends its message a short moment after the tap.
public class UIButtonDelayedMessage : MonoBehaviour
{
    public const float MessageDelay = 0.15f;

    public GameObject target;
    public string functionName = string.Empty;

    private float timeToMessage = -1f;

    void OnClick()
    {
        // Clicks during a countdown are ignored, so quick repeated taps send only one message.
        if (timeToMessage < 0f)
        {
            timeToMessage = MessageDelay;
        }
    }

    void Update()
    {
        if (timeToMessage < 0f)
        {
            return;
        }

        timeToMessage -= Time.deltaTime;
        if (timeToMessage <= 0f)
        {
            timeToMessage = -1f;

            GameObject receiver = target != null ? target : gameObject;
            if (functionName.Length > 0)
            {
                // DontRequireReceiver makes a name that matches no method do nothing instead of
                // logging an error.
                receiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
