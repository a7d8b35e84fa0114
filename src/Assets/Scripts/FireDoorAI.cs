/*
 * Keeps an open flag and plays the matching clip on doorAnimation: Open and Close for the ordinary
 * moves, and Opened and Closed for the instant ones.
 */
using UnityEngine;

// A fire door, or the cover of a firehouse screen.
public class FireDoorAI : MonoBehaviour
{
    public Animation doorAnimation;

    private bool isOpen = false;
    public bool IsOpen
    {
        get { return isOpen; }
    }

    public void OpenDoor()
    {
        SetDoor(true, "Open");
    }

    public void CloseDoor()
    {
        SetDoor(false, "Close");
    }

    public void OpenDoorInstantly()
    {
        SetDoor(true, "Opened");
    }

    public void CloseDoorInstantly()
    {
        SetDoor(false, "Closed");
    }

    private void SetDoor(bool open, string animationName)
    {
        // The flag is set even when no Animation is assigned, so IsOpen reflects the last request
        // rather than what is on screen.
        isOpen = open;
        if (doorAnimation != null)
        {
            doorAnimation.Play(animationName);
        }
    }
}
