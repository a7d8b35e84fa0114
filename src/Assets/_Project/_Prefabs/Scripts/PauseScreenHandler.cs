/*
 * Runs the pause screen: it tweens the screen in and out, shows one of three panels (extras,
 * options, social) at a time, and forwards option and button events to the music, GUI, purchase
 * and social managers. Closing plays the tween in reverse; when the tween finishes it calls back
 * into this component, which asks the GUI manager to despawn the UI.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

// Handles the different states of the pause screen: extras, options and social
public class PauseScreenHandler : MonoBehaviour
{
	public TweenPosition screenTween;
	
	public UIPanel extrasPanel;
	public UIPanel optionsPanel;
	public UIPanel socialPanel;
	
	public UISlider musicVolumeSlider;
	public UISlider soundsVolumeSlider;
	public UICheckbox inputButtonsVisibleCheckbox;
	public UICheckbox reverseInputsCheckbox;
	
	public AudioClip swoopInSound;
	public AudioClip swoopOutSound;

	private enum PausePanel
	{
		None,
		ExtrasPanel,
		OptionsPanel,
		SocialPanel,
	}
	
	/// <summary>
	/// Set at the end of ActivatePanel. The volume handlers read it to ignore slider changes unless
	/// options is the panel already showing.
	/// </summary>
	private PausePanel curActivePanel = PausePanel.None;

	public void OnSpawned()
	{
		ActivatePanel(PausePanel.OptionsPanel);
		
		// Clears the finish callback that ClosePauseScreen sets, so opening the screen again does
		// not trigger a despawn when the tween ends.
		screenTween.callWhenFinished = string.Empty;
		// The first Play sets the forward direction so Reset rewinds to the start position; the
		// second Play then runs the swoop in from there.
		screenTween.Play(true);
		screenTween.Reset();
		screenTween.Play(true);
		
		if(swoopInSound)
		{
			AudioSourceEx.PlayClipAtPoint(swoopInSound, gameObject.transform.position, 1f, 1f);
		}
	}

	public void OnDespawned()
	{
	}

	void Update()
	{
		if(Input.GetButtonDown("Menu"))
		{
			ClosePauseScreen();
		}
	}

	/// <summary>
	/// Hides all three panels, then shows only the one requested. None leaves all of them hidden.
	/// </summary>
	private void ActivatePanel(PausePanel panelToActivate)
	{
		NGUITools.SetActive(extrasPanel.gameObject, false);
		NGUITools.SetActive(optionsPanel.gameObject, false);
		NGUITools.SetActive(socialPanel.gameObject, false);

		switch(panelToActivate)
		{
			case PausePanel.ExtrasPanel:
			{
				NGUITools.SetActive(extrasPanel.gameObject, true);
				break;
			}
			case PausePanel.OptionsPanel:
			{
				// Copies the current settings into the controls before the panel is shown.
				// curActivePanel still holds the previous panel here (None on spawn), so any
				// change callbacks these assignments cause are ignored by the volume handlers.
				musicVolumeSlider.sliderValue = MusicManager.Singleton.MusicVolume;
				soundsVolumeSlider.sliderValue = MusicManager.Singleton.SoundsVolume;
				
				if(reverseInputsCheckbox != null)
				{
					reverseInputsCheckbox.isChecked = GUIManager.Singleton.IsInputReversed;
				}
				
				if(inputButtonsVisibleCheckbox != null)
				{
					inputButtonsVisibleCheckbox.isChecked = GUIManager.Singleton.AreInputButtonsVisible;
				}
				
				NGUITools.SetActive(optionsPanel.gameObject, true);
				break;
			}
			case PausePanel.SocialPanel:
			{
				NGUITools.SetActive(socialPanel.gameObject, true);
				break;
			}
		}
		
		// Assigned only after the controls are filled in, so that the guard in the volume handlers
		// works.
		curActivePanel = panelToActivate;
	}

	public void ClosePauseScreen()
	{
		// The tween sends this method name when the reverse play finishes, which leads to
		// PauseScreenReadyForDestruction.
		screenTween.callWhenFinished = "PauseScreenReadyForDestruction";
		screenTween.Play(false);
		
		if(swoopOutSound)
		{
			AudioSourceEx.PlayClipAtPoint(swoopOutSound, gameObject.transform.position, 1f, 1f);
		}
	}
	
	public void PauseScreenReadyForDestruction()
	{
		GUIManager.Singleton.DespawnPauseScreenUI();
	}
	
	public void ShowExtrasPanel()
	{
		ActivatePanel(PausePanel.ExtrasPanel);
	}
	
	public void ShowOptionsPanel()
	{
		ActivatePanel(PausePanel.OptionsPanel);
	}
	
	public void ShowSocialPanel()
	{
		ActivatePanel(PausePanel.SocialPanel);
	}
	
	public void OnMusicVolumeChanged(float val)
	{
		// Drops changes that arrive while the options panel is not yet the active panel, such as
		// the values set in ActivatePanel.
		if(curActivePanel != PausePanel.OptionsPanel)
		{
			return;
		}
		
		MusicManager.Singleton.MusicVolume = val;
	}
	
	public void OnSoundsVolumeChanged(float val)
	{
		if(curActivePanel != PausePanel.OptionsPanel)
		{
			return;
		}
		
		MusicManager.Singleton.SoundsVolume = val;
	}
	
	public void OnInputButtonsVisibleChanged(bool val)
	{
		if(val != GUIManager.Singleton.AreInputButtonsVisible)
		{
			GUIManager.Singleton.AreInputButtonsVisible = val;
		}
	}
	
	public void OnReverseInputsChanged(bool val)
	{
		if(val != GUIManager.Singleton.IsInputReversed)
		{
			GUIManager.Singleton.IsInputReversed = val;
		}
	}
	
	public void OnEmailButtonPressed()
	{
		Application.OpenURL("mailto:support@studio.example?subject=[Jones%20On%20Fire%20Support%20Email]");
	}
	
	public void OnFacebookButtonPressed()
	{
		Application.OpenURL("http://www.facebook.com/examplestudio?fref=JonesOnFire");
	}
	
	public void OnTwitterButtonPressed()
	{
		Application.OpenURL("http://twitter.com/ExampleStudio");
	}
	
	public void OnLeaderboardsButtonPressed()
	{
		Social.ShowLeaderboardUI();
	}
	
	public void OnRestorePurchasesButtonPressed()
	{
		IAPManager.Singleton.RestorePurchases();
	}

	/// <summary>
	/// Acts only on the Google Play or Amazon builds; the last argument tells the review prompt
	/// whether it is running on the Amazon store.
	/// </summary>
	public void OnRateButtonPressed()
	{
		if(IAPManager.Singleton.OnAndroidGooglePlay || IAPManager.Singleton.OnAndroidAmazonAppStore)
		{
			EtceteraAndroid.askForReviewNow("Are you having fun?", "If you are, we'd love a review from you!",
											IAPManager.Singleton.OnAndroidAmazonAppStore);
		}
	}
	
	public void OnQuitButtonPressed()
	{
		Application.Quit();
	}

	/// <summary>
	/// Starts closing the screen, then kills the player object tagged "Player" to restart the run.
	/// </summary>
	public void ResetHazardLevel()
	{
		ClosePauseScreen();
		
		var player = GameObjectEx.FindObjectOfTypeWithTag<RunnerSoul>("Player");
		player.ForceDeath();
	}
	
	public void ResetPlayerProgress()
	{
		ClosePauseScreen();
		
		// Progress is reset before the forced death, so the death is handled with the cleared
		// progress.
		GlobalManagers.Singleton.ResetPlayerProgress();
		
		var player = GameObjectEx.FindObjectOfTypeWithTag<RunnerSoul>("Player");
		player.ForceDeath();
	}
}
