/*
 * On spawn, matches a jump/slide input button to GUIManager settings. It shows or hides the
 * button's visual object. It also swaps the function name that UIButtonMessage sends and the label
 * text, so in reversed mode the same button sends TriggerSlide and reads SLIDE.
 */
using UnityEngine;

public class JumpSlideButtonHandler : MonoBehaviour
{
    public UIButtonMessage buttonMessageComp;
    public UILabel buttonLabelComp;
    public GameObject buttonVisualObj;

    public string normalInputMessage = "TriggerJump";
    public string reversedInputMessage = "TriggerSlide";
    public string normalInputLabel = "JUMP";
    public string reversedInputLabel = "SLIDE";

    public void OnSpawned()
    {
        if (GUIManager.Singleton.AreInputButtonsVisible)
        {
            // NGUITools.SetActive toggles only the visual object, so this handler stays active
            // either way.
            NGUITools.SetActive(buttonVisualObj, true);
        }
        else
        {
            NGUITools.SetActive(buttonVisualObj, false);
        }

        if (GUIManager.Singleton.IsInputReversed)
        {
            buttonMessageComp.functionName = reversedInputMessage;
            buttonLabelComp.text = reversedInputLabel;
        }
        else
        {
            buttonMessageComp.functionName = normalInputMessage;
            buttonLabelComp.text = normalInputLabel;
        }
    }
}
