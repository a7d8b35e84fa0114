/*
 * Opens the pause menu by asking GUIManager to spawn the pause screen UI.
 */
using UnityEngine;

public class PauseButtonHandler : MonoBehaviour
{	
	public void OpenPauseScreen()
	{
        GUIManager.Singleton.SpawnPauseScreenUI();
    }
}
