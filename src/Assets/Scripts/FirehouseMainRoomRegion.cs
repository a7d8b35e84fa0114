/*
 * Runs the firehouse main room between runs as a frame-driven state machine. Player entry and UI
 * messages only set flags or record the player. Each Update turns pending flags into a new
 * FirehouseSequence and then steps that sequence by one sub-state. A sequence advances on timers
 * or on the shared continue handler, then hands control back to DownstairsIdle. Screens are opened
 * and closed, the player is teleported between stand poses, and the rewards, missions, store and
 * tutorial screens are driven through mainRoomScreenHandlerComp. The missions and daily-rewards
 * sub-sequences remember their caller in prevFirehouseSequence and prevSequenceState and resume it
 * one step later.
 */
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Gets its per-frame tick from Update, which chains to PlayerSensitiveRegion. Screen buttons reach
/// the public methods through message names, for example the pole buttons wired to GoDownstairs in
/// SetupUpstairsRoom.
/// </summary>
public class FirehouseMainRoomRegion : PlayerSensitiveRegion {

	/// <summary>
	/// Player recorded by OnPlayerEnter and cleared by OnPlayerExit. Every sequence dereferences it
	/// without a null check, so sequences can only run while a player is inside.
	/// </summary>
	private SideScrollingRunnerPlayerAI collidingPlayerAIComp;

	/// <summary>
	/// Downstairs poses are read from named scene markers in OnSpawned. The plain pose is where the
	/// player stands in the room; the screen pose is in front of the main-room screen.
	/// </summary>
	private Vector3 downstairsStandPos;
	private Quaternion downstairsStandRot;
	private Vector3 downstairsScreenStandPos;
	private Quaternion downstairsScreenStandRot;

	/// <summary>
	/// Upstairs poses, also read in OnSpawned, are used by UpdateGoUpstairs and UpdateGoDownstairs
	/// around the store screen.
	/// </summary>
	private Vector3 upstairsStandPos;
	private Quaternion upstairsStandRot;
	private Vector3 upstairsScreenStandPos;
	private Quaternion upstairsScreenStandRot;

	/// <summary>
	/// Looked up lazily in Update. The stand position is copied once, when the marker object is
	/// first found, and is where the player is placed when leaving for the next scene.
	/// </summary>
	private GameObject choiceHallwayObj;
	private Vector3 choiceHallwayStandPos;
	private FadeToSceneLoadRegion choiceHallwayRegionComp;

	/// <summary>
	/// Spawners for the two fire doors. Sequences drive the spawned door objects by message name,
	/// so the door objects must exist before Update gets past its initial setup.
	/// </summary>
	public RandomSpawner outerFireDoor;
	public RandomSpawner innerFireDoor;
	public FireDoorAI runButtonScreen;

	public MainRoomScreenHandler mainRoomScreenHandlerComp;
	public StoreScreenHandler storeScreenHandlerComp;
	public UILabel mainRoomHazardLabel;
	public UILabel storeHazardLabel;

	/// <summary>
	/// Every celebration broadcast to this group uses DontRequireReceiver, so children without a
	/// KittyCelebration handler are skipped quietly.
	/// </summary>
	public GameObject mainRoomIldingKittiesGroup;

	public AudioClip textPunctuationSound;

	/// <summary>
	/// Choose the sequence that starts when the player enters. The initial firehouse plays Death or
	/// idle. The tutorial firehouse plays the tutorial ending. Any other firehouse plays the
	/// regular end-of-level sequence.
	/// </summary>
	public bool isInitialFirehouse;
	public bool isTutorialFirehouse;

	/// <summary>
	/// Set once both fire doors have spawned. Until then Update returns early, so entry and
	/// sequences wait.
	/// </summary>
	private bool handledInitialSetup = false;
	/// <summary>
	/// Makes the end-of-level celebration play only on the first entry into a non-initial
	/// firehouse. Later entries go straight to DownstairsIdle.
	/// </summary>
	private bool hasPlayerDivedIntoFirehouse = false;
	/// <summary>
	/// Set by OnPlayerEnter and consumed, then cleared, by the next Update that gets past initial
	/// setup.
	/// </summary>
	private bool doPlayerEntry = false;
	/// <summary>
	/// One-shot requests raised by UI calls or by the DownstairsIdle step. Update only reads them
	/// while in DownstairsIdle and clears all of them there in the same frame.
	/// </summary>
	private bool showJustMissions = false;
	private bool showJustDailyRewards = false;
	private bool showTutorialPrompt = false;

	/// <summary>
	/// Movement requests. movePlayerUpstairs can be set during a screen sequence by the store
	/// buttons and waits there until the sequence returns to DownstairsIdle, which then starts
	/// GoUpstairs.
	/// </summary>
	private bool movePlayerUpstairs = false;
	private bool movePlayerDownstairs = false;
	private bool movePlayerToNextLevel = false;
	private bool movePlayerToTutorial = false;

	/// <summary>
	/// Invalid is 0 so that a fresh or reset region has no sequence. UpdateFirehouseSequences has
	/// no case for Invalid, so nothing steps until Update picks a real sequence.
	/// </summary>
	private enum FirehouseSequence
	{
		Invalid = 0,
		DownstairsIdle,
		UpstairsIdle,
		Death,
		EndOfLevel,
		EndOfTutorialLevel,
		ShowJustMissions,
		ShowJustDailyRewards,
		ShowTutorialPrompt,
		GoUpstairs,
		GoDownstairs,
		DisplayMissions,
		DisplayDailyRewards,
	}

	/// <summary>
	/// Active sequence. Only SetFirehouseSequence assigns it, and that also resets the sub-state
	/// and timer.
	/// </summary>
	private FirehouseSequence curFirehouseSequence = FirehouseSequence.Invalid;
	/// <summary>
	/// Seconds to hold before the new sequence starts stepping. Every call shown passes the default
	/// of 0, so stepping begins on the first tick.
	/// </summary>
	private float delayForCurrentSequence = 0.0f;

	/// <summary>
	/// Sub-state index inside the active sequence, plus seconds since the index last changed. Each
	/// Update*Sequence method branches on the index, and most steps wait until the timer passes a
	/// threshold.
	/// </summary>
	private int curSequenceState = 0;
	private float curSequenceTimer = 0.0f;

	/// <summary>
	/// Sequence and sub-state that were active before the last SetFirehouseSequence. The missions
	/// and daily-rewards screens read them to return to their caller at the following sub-state.
	/// </summary>
	private FirehouseSequence prevFirehouseSequence = FirehouseSequence.Invalid;
	private int prevSequenceState = 0;

	/// <summary>
	/// Pool name and prefab key used to look up the fire effect spawned when the player dives in.
	/// If the lookup fails, the spawn is skipped and the sequence carries on.
	/// </summary>
	public string deadlyFireType;
	public string deadlyFirePool;
	private GameObject deadlyFireObj;

	/// <summary>
	/// Used both as the metrics level name and as the scene the hallway region loads when the
	/// tutorial is chosen.
	/// </summary>
	private string TutorialSceneName = "Tutorial Zone";

	/// <summary>
	/// Runs in a fixed order each frame: resolve the hallway objects, wait for the doors, turn
	/// entry or pending request flags into a sequence, then step the active sequence. Because flags
	/// are read before the step, a request raised during this frame's DownstairsIdle step is acted
	/// on in the next frame.
	/// </summary>
	public override void Update () {

		base.Update();

		// Each lookup is retried every frame until it succeeds. GameObject.Find only finds active
		// objects, so these stay null while the hallway is absent.
		if(choiceHallwayObj == null)
		{
			choiceHallwayObj = GameObject.Find("Choice Hallway Stand Pos");
			if(choiceHallwayObj != null)
			{
				choiceHallwayStandPos = choiceHallwayObj.transform.position;
			}
		}

		if(choiceHallwayRegionComp == null)
		{
			GameObject choiceHallwayRegionObj = GameObject.Find("Choice Hallway Region");
			if(choiceHallwayRegionObj != null)
			{
				choiceHallwayRegionComp = choiceHallwayRegionObj.GetComponent<FadeToSceneLoadRegion>();
			}
		}


		// Early return until both doors exist. This also keeps doPlayerEntry set, so an entry that
		// happens before the doors spawn is still handled later.
		if(!handledInitialSetup)
		{
			if(innerFireDoor.SpawnedObject == null || outerFireDoor.SpawnedObject == null)
			{
				return;
			}

			// Outside the initial firehouse the outer door starts open, so the player can run
			// straight in.
			if(!isInitialFirehouse)
			{
				outerFireDoor.SpawnedObject.SendMessage("OpenDoorInstantly");
			}
			handledInitialSetup = true;
		}
		

		// Snaps the player to the downstairs pose before a sequence starts, so every entry
		// sequence begins from the same place.
		if(doPlayerEntry)
		{
			collidingPlayerAIComp.gameObject.transform.position = downstairsStandPos;
			collidingPlayerAIComp.gameObject.transform.rotation = downstairsStandRot;

			// The initial firehouse plays Death only when the game state says a death celebration
			// is pending; otherwise it goes straight to idle.
			if(isInitialFirehouse)
			{
				hasPlayerDivedIntoFirehouse = true;

				if(GameStateManager.Singleton.DeathCelebrationRequired)
				{
					SetFirehouseSequence(FirehouseSequence.Death);
				}
				else
				{
					SetFirehouseSequence(FirehouseSequence.DownstairsIdle);
				}
			}
			else
			{
				// The first entry reports the dive to GlobalManagers and plays the end-of-level
				// sequence, in its tutorial variant for the tutorial firehouse.
				if(!hasPlayerDivedIntoFirehouse)
				{
					hasPlayerDivedIntoFirehouse = true;
					GlobalManagers.Singleton.PlayerDivedIntoFirehouse();

					if(isTutorialFirehouse)
					{
						SetFirehouseSequence(FirehouseSequence.EndOfTutorialLevel);
					}
					else
					{
						SetFirehouseSequence(FirehouseSequence.EndOfLevel);
					}
				}
				else
				{
					SetFirehouseSequence(FirehouseSequence.DownstairsIdle);
				}
			}
		}
		else
		{
			// With no entry this frame, requests are only honoured in the two idle sequences;
			// other sequences leave the flags untouched.
			if(curFirehouseSequence == FirehouseSequence.UpstairsIdle)
			{
				// The downstairs request is cleared even when it is not acted on.
				if(movePlayerDownstairs)
				{
					SetFirehouseSequence(FirehouseSequence.GoDownstairs);
				}

				movePlayerDownstairs = false;
			}
			else if(curFirehouseSequence == FirehouseSequence.DownstairsIdle)
			{
				// Requests are checked in priority order: missions, daily rewards, tutorial
				// prompt, upstairs, next level, tutorial. Only the first one set is acted on, and
				// the clearing block below drops the rest.
				if(showJustMissions)
				{
					SetFirehouseSequence(FirehouseSequence.ShowJustMissions);
				}
				else if(showJustDailyRewards)
				{
					SetFirehouseSequence(FirehouseSequence.ShowJustDailyRewards);
				}
				else if(showTutorialPrompt)
				{
					SetFirehouseSequence(FirehouseSequence.ShowTutorialPrompt);
				}
				else if(movePlayerUpstairs)
				{
					SetFirehouseSequence(FirehouseSequence.GoUpstairs);
				}
				else if(movePlayerToNextLevel)
				{
					// The zone manager picks a scene and also fills levelToShow, which is not used
					// here. The picked scene name goes both to metrics and to the hallway region.
					string levelToShow = string.Empty;
					string randomLevel = ZoneListManager.Singleton.GetRandomZoneSceneAtHazard(out levelToShow);
					MetricsManager.Singleton.StartOfLevel(randomLevel);

					// The hallway region loads sceneToLoad. The sequence stays DownstairsIdle, and
					// the player is moved to the hallway marker and told to run there.
					choiceHallwayRegionComp.sceneToLoad = randomLevel;
					collidingPlayerAIComp.gameObject.transform.position = choiceHallwayStandPos;
					collidingPlayerAIComp.gameObject.SendMessage("RunFromFirehouseMainRoomToChoiceHallway");
				}
				else if(movePlayerToTutorial)
				{
					MetricsManager.Singleton.StartOfLevel(TutorialSceneName);

					choiceHallwayRegionComp.sceneToLoad = TutorialSceneName;
					collidingPlayerAIComp.gameObject.transform.position = choiceHallwayStandPos;
					collidingPlayerAIComp.gameObject.SendMessage("RunFromFirehouseMainRoomToChoiceHallway");
				}

				// All downstairs requests are cleared every DownstairsIdle frame, so a flag that
				// is not acted on this frame is lost.
				showJustMissions = false;
				showJustDailyRewards = false;
				showTutorialPrompt = false;
				movePlayerUpstairs = false;
				movePlayerToNextLevel = false;
				movePlayerToTutorial = false;
			}
		}

		// Cleared even when no entry was pending, so an entry is handled at most once.
		doPlayerEntry = false;

		UpdateFirehouseSequences();
	}

	/// <summary>
	/// Records the old sequence and sub-state for the return path used by the missions and rewards
	/// screens, then starts the new sequence at sub-state 0 with a zero timer and the given delay.
	/// </summary>
	private void SetFirehouseSequence(FirehouseSequence newSequence, float delay = 0.0f)
	{
		prevFirehouseSequence = curFirehouseSequence;
		curFirehouseSequence = newSequence;
		prevSequenceState = curSequenceState;
		curSequenceState = 0;
		curSequenceTimer = 0.0f;
		delayForCurrentSequence = delay;
	}

	/// <summary>
	/// Steps the active sequence once per frame. The timer only accumulates after any pending delay
	/// has run out.
	/// </summary>
	private void UpdateFirehouseSequences()
	{
		float deltaTime = Time.deltaTime;

		// A delay counts down by frame time. Example: a delay of 0.5 at 60 fps holds for about 30
		// frames, then is clamped to 0 so it cannot go negative.
		delayForCurrentSequence -= deltaTime;
		if(delayForCurrentSequence > 0.0f)
		{
			return;
		}
		delayForCurrentSequence = 0.0f;

		// The timer starts counting on the first frame after the delay, so thresholds in the step
		// methods are measured from the end of the delay.
		curSequenceTimer += deltaTime;

		switch(curFirehouseSequence)
		{
			case FirehouseSequence.Death:
			{
				UpdateDeathSequence();
			}
			break;
			case FirehouseSequence.EndOfLevel:
			{
				UpdateEndOfLevelSequence();
			}
			break;
			case FirehouseSequence.EndOfTutorialLevel:
			{
				UpdateEndOfTutorialLevelSequence();
			}
			break;
			case FirehouseSequence.ShowJustMissions:
			{
				UpdateShowJustMissionsSequence();
			}
			break;
			case FirehouseSequence.ShowJustDailyRewards:
			{
				UpdateShowJustDailyRewardsSequence();
			}
			break;
			case FirehouseSequence.ShowTutorialPrompt:
			{
				UpdateShowTutorialPromptSequence();
			}
			break;
			case FirehouseSequence.DownstairsIdle:
			{
				// The room UI is created the first time and again whenever it is not active, along
				// with opening the inner door and the run-button screen.
				if(!IsDownstairsRoomSetup())
				{	
					SetupDownstairsRoom();
					innerFireDoor.SpawnedObject.SendMessage("OpenDoor");
					runButtonScreen.SendMessage("OpenDoor");
				}

				// Outside the tutorial firehouse, this polls each idle frame whether a tutorial
				// prompt or a daily reward is due. The tutorial prompt wins, and Update acts on
				// the flag in the next frame.
				if(!isTutorialFirehouse)
				{
					if(GameStateManager.Singleton.IsTimeForTutorial)
					{
						showTutorialPrompt = true;
					}
					else if(GameStateManager.Singleton.IsTimeForDailyRewards)
					{
						showJustDailyRewards = true;
					}
				}
			}
			break;
			case FirehouseSequence.UpstairsIdle:
			{
				if(!IsUpstairsRoomSetup())
				{	
					SetupUpstairsRoom();
				}

				// The tutorial firehouse immediately requests the next level once upstairs, so the
				// store is a stop on the way out.
				if(isTutorialFirehouse)
				{
					movePlayerToNextLevel = true;
				}
			}
			break;
			case FirehouseSequence.GoUpstairs:
			{
				UpdateGoUpstairs();
			}
			break;
			case FirehouseSequence.GoDownstairs:
			{
				UpdateGoDownstairs();
			}
			break;
			case FirehouseSequence.DisplayMissions:
			{
				UpdateDisplayMissionsSequence();
			}
			break;
			case FirehouseSequence.DisplayDailyRewards:
			{
				UpdateDisplayDailyRewardsSequence();
			}
			break;
		}
	}

	/// <summary>
	/// Shared advance used by every continue and skip button and by the Menu key: it moves the
	/// active sequence to its next sub-state and restarts the timer. Steps that wait for input rely
	/// on this to leave.
	/// </summary>
	public void GenericSequence_ContinueButtonPressed()
	{
		curSequenceTimer = 0.0f;
		curSequenceState += 1;
	}

	/// <summary>
	/// Builds a Twitter share-intent URL from the last leaderboard score and the store URL, records
	/// the rewarded tweet, refreshes the shown currency, opens the URL, then removes the tweet
	/// button so it cannot be pressed twice.
	/// </summary>
	public void GenericSequence_TweetKittiesRescuedLastRunButtonPressed()
	{
		string tweetText = "https://twitter.com/intent/tweet?text=I%20just%20rescued%20" + ScoreManager.Singleton.LastLeaderboardScore + "%20kitties%20in%20%23JonesOnFire";
		tweetText += "&url=" + IAPManager.GetStoreURL();

		GameStateManager.Singleton.RewardedTweetTweeted();
		mainRoomScreenHandlerComp.UpdateCurrency();

		// Application.OpenURL hands the address to the platform browser. The room sequence keeps
		// running.
		Application.OpenURL (tweetText);

		if(mainRoomScreenHandlerComp != null)
		{
			mainRoomScreenHandlerComp.DestroyTweetScoreButton();
		}
	}

	/// <summary>
	/// Same flow as the store button: it raises movePlayerUpstairs, which only takes effect once
	/// the current sequence ends in DownstairsIdle, then advances one sub-state.
	/// </summary>
	public void GenericSequence_GoToGKPurchaseButtonPressed()
	{
		MetricsManager.Singleton.WentToStore (true);

		movePlayerUpstairs = true;

		curSequenceTimer = 0.0f;
		curSequenceState += 1;
	}

	/// <summary>
	/// Opens a fixed external page, then advances like continue. In the daily-rewards news step
	/// that moves sub-state 11 to 12, which closes the screen.
	/// </summary>
	public void GenericSequence_GoToHotTinRoofButtonPressed()
	{
		string openUrl = "http://www.newgame.example";
		Application.OpenURL (openUrl);

		GenericSequence_ContinueButtonPressed();
	}

	/// <summary>
	/// Raises the upstairs request and advances one sub-state. Examples: Death 12 to 13, tutorial
	/// prompt 6 to 7. Those steps close the screen and return to DownstairsIdle, and Update then
	/// starts GoUpstairs.
	/// </summary>
	public void GenericSequence_GoToStoreButtonPressed()
	{
		MetricsManager.Singleton.WentToStore (true);

		movePlayerUpstairs = true;

		curSequenceTimer = 0.0f;
		curSequenceState += 1;
	}

	/// <summary>
	/// Jumps three sub-states. In the tutorial prompt that is 4 to 7, which skips the skip-tutorial
	/// text (5 and 6) and goes straight to closing the screen. The raised movePlayerToTutorial flag
	/// then sends the player to the tutorial scene from DownstairsIdle.
	/// </summary>
	public void TutorialSequence_GoToTutorialButtonPressed()
	{
		MetricsManager.Singleton.StartedTutorial ();

		movePlayerToTutorial = true;
		
		curSequenceTimer = 0.0f;
		curSequenceState += 3;
	}

	/// <summary>
	/// Plays after a death in the initial firehouse. Doors and player animation, then the run
	/// summary, the score, the missions screen (sub-state 9, returning at 10), the after-action
	/// report, a store choice, and back to idle.
	/// </summary>
	private void UpdateDeathSequence()
	{
		// The outer door is first closed instantly so its opening animation starts from closed.
		if(curSequenceState == 0)
		{
			GUIManager.Singleton.SpawnEmptyUI();

			collidingPlayerAIComp.gameObject.SendMessage("RescuedByKittiesAfterDeath");

			outerFireDoor.SpawnedObject.SendMessage("CloseDoorInstantly");
			outerFireDoor.SpawnedObject.SendMessage("OpenDoor");

			MusicManager.Singleton.PlayMusic(MusicManager.MusicTracks.None, 0.01f);

			curSequenceTimer = 0.0f;
			curSequenceState = 1;
		}
		else if(curSequenceState == 1)
		{
			// Timeline: the door closes after 1.0 s, then 1.1 s and 0.1 s more pass, so the screen
			// opens about 2.2 s after the sequence starts.
			if(curSequenceTimer > 1.0f)
			{
				outerFireDoor.SpawnedObject.SendMessage("CloseDoor");	
				curSequenceTimer = 0.0f;
				curSequenceState = 2;
			}
		}
		else if(curSequenceState == 2)
		{
			if(curSequenceTimer > 1.1f)
			{
				curSequenceTimer = 0.0f;
				curSequenceState = 3;
			}
		}
		else if(curSequenceState == 3)
		{
			if(curSequenceTimer > 0.1f)
			{
				// Opens every screen door under the handler, then places the player at the screen
				// pose and plays the screen-facing animation.
				mainRoomScreenHandlerComp.gameObject.BroadcastMessage("OpenDoor");
				collidingPlayerAIComp.gameObject.transform.position = downstairsScreenStandPos;
				collidingPlayerAIComp.gameObject.transform.rotation = downstairsScreenStandRot;
				collidingPlayerAIComp.gameObject.SendMessage("JumpToLookingAtScreen");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 4;
			}
		}
		else if(curSequenceState == 4)
		{
			if(curSequenceTimer > 0.5f)
			{
				// The title goes in now and the description and score follow in later steps, each
				// after a pause.
				string titleText =  "RUN COMPLETED\n";
				mainRoomScreenHandlerComp.ShowEndOfLevelWindowElement(titleText, string.Empty, 0, 0, 0);

				mainRoomIldingKittiesGroup.BroadcastMessage("KittyCelebration", SendMessageOptions.DontRequireReceiver);

				curSequenceTimer = 0.0f;
				curSequenceState = 5;
			}
		}
		else if(curSequenceState == 5)
		{
			if(curSequenceTimer > 1.7f)
			{
				// Text between GKFontHeader and "[-]" is shown in the golden-kitty colour markup
				// used elsewhere in this class.
				string descText = "    " +
					"The firestorm roared at HAZARD " + HazardManager.Singleton.LastHazardLevel + ", " +
					"but Jones still saved " + ScoreManager.Singleton.KittiesRescuedLastZone + " kitties " +
					"and " + StoreScreenHandler.GKFontHeader + ScoreManager.Singleton.GoldenKittiesRescuedLastZone + " golden kitties" + "[-]. " +
					"As she fell, the Meow Squad leapt into action, pulling her out at the last minute. " +
					"The fire is beaten back now, but for how long?";

				mainRoomScreenHandlerComp.SetEndOfLevelWindowElementDesc(descText);
				AudioSourceEx.PlayClipAtPointModulated (textPunctuationSound, transform.position, 0.9f, 1.1f, 0.9f, 1.1f);

				MusicManager.Singleton.PlayMusic(MusicManager.MusicTracks.Idyllic, 2.0f);

				curSequenceTimer = 0.0f;
				curSequenceState = 6;
			}
		}
		else if(curSequenceState == 6)
		{
			if(curSequenceTimer > 1.0f)
			{
				// The score arrives 1.0 s after the description. It uses the last hazard's bonus
				// multiplier and the credits earned in the last zone.
				mainRoomScreenHandlerComp.SetEndOfLevelWindowElementScore(
					ScoreManager.Singleton.BonusMultForLastHazardLevel, 
					ScoreManager.Singleton.KittyCreditEarnedLastZone, 
					ScoreManager.Singleton.GoldenKittyCreditEarnedLastZone);

				mainRoomScreenHandlerComp.UpdateCurrency();

				AudioSourceEx.PlayClipAtPointModulated (textPunctuationSound, transform.position, 0.9f, 1.1f, 0.9f, 1.1f);

				curSequenceTimer = 0.0f;
				curSequenceState = 7;
			}
		}
		else if(curSequenceState == 7)
		{
			if(curSequenceTimer > 1.5f)
			{
				mainRoomScreenHandlerComp.ShowContinueButton(gameObject, "GenericSequence_ContinueButtonPressed");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 8;
			}
		}
		else if(curSequenceState == 8)
		{
			// Waits for the on-screen continue button or the Menu key. Either one moves to 9.
			if(Input.GetButtonDown ("Menu"))
			{
				GenericSequence_ContinueButtonPressed();
			}
		}
		else if(curSequenceState == 9)
		{
			// Launching DisplayMissions stores Death at sub-state 9 as the previous sequence.
			// DisplayMissions later resumes Death at sub-state 10.
			mainRoomScreenHandlerComp.DestroyContinueButton();
			mainRoomScreenHandlerComp.DestroyEndOfLevelWindowElement();
			SetFirehouseSequence(FirehouseSequence.DisplayMissions);
		}
		else if(curSequenceState == 10)
		{
			// Runs on the first frame after returning from the missions screen. The next step
			// waits for the report's earnings sliders to finish.
			mainRoomScreenHandlerComp.ShowAfterActionReportElement();

			AudioSourceEx.PlayClipAtPointModulated (textPunctuationSound, transform.position, 0.9f, 1.1f, 0.9f, 1.1f);

			curSequenceTimer = 0.0f;
			curSequenceState = 11;
		}
		else if(curSequenceState == 11)
		{
			if(curSequenceTimer > AfterActionReportElementHandler.EarningsSlidersTotalDelay)
			{
				mainRoomScreenHandlerComp.ShowGoToStoreButton(gameObject, "GenericSequence_GoToStoreButtonPressed");
				mainRoomScreenHandlerComp.ShowSkipStoreButton(gameObject, "GenericSequence_ContinueButtonPressed");

				// The pending death celebration is marked done when the store choice appears, so a
				// later entry into the initial firehouse goes to idle.
				GameStateManager.Singleton.DeathCelebrationCompleted();

				curSequenceTimer = 0.0f;
				curSequenceState = 12;
			}
		}
		else if(curSequenceState == 12)
		{
			// Menu counts as skip here. The go-to-store button also reaches 13, but with the
			// upstairs request raised.
			if(Input.GetButtonDown ("Menu"))
			{
				GenericSequence_ContinueButtonPressed();
			}
		}
		else if(curSequenceState == 13)
		{
			// Reverses the screen setup: close the screen doors, put the player back at the room
			// pose, play the jump-away animation.
			mainRoomScreenHandlerComp.gameObject.BroadcastMessage("CloseDoor");
			
			collidingPlayerAIComp.gameObject.transform.position = downstairsStandPos;
			collidingPlayerAIComp.gameObject.transform.rotation = downstairsStandRot;
			collidingPlayerAIComp.gameObject.SendMessage("JumpFromLookingAtScreen");

			curSequenceTimer = 0.0f;
			curSequenceState = 14;
		}
		else if(curSequenceState == 14)
		{
			if(curSequenceTimer > 0.5f)
			{
				innerFireDoor.SpawnedObject.SendMessage("OpenDoor");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 15;
			}
		}
		else if(curSequenceState == 15)
		{
			if(curSequenceTimer > 0.5f)
			{
				// The store buttons and report are removed only now, after the inner door has had
				// 0.5 s to open.
				mainRoomScreenHandlerComp.DestroyGoToStoreButton();				
				mainRoomScreenHandlerComp.DestroySkipStoreButton();
				mainRoomScreenHandlerComp.DestroyAfterActionReportElement();
				SetFirehouseSequence(FirehouseSequence.DownstairsIdle);
			}
		}
	}

	/// <summary>
	/// Regular firehouse arrival. The player dives in and fire is spawned behind, then the hazard
	/// summary, score, missions screen (9, returning at 10), an optional review prompt, and back to
	/// idle.
	/// </summary>
	private void UpdateEndOfLevelSequence()
	{
		if(curSequenceState == 0)
		{
			GUIManager.Singleton.SpawnEmptyUI();

			collidingPlayerAIComp.gameObject.SendMessage("DiveIntoFirehouse");

			MusicManager.Singleton.PlayMusic(MusicManager.MusicTracks.None, 2.0f);

			// A missing pool or prefab only skips the fire effect.
			SpawnPool pool = null;
			PoolManager.Pools.TryGetValue(deadlyFirePool, out pool);

			if(pool != null)
			{
				Transform prefab = null;
				pool.prefabs.TryGetValue(deadlyFireType, out prefab);

				if(prefab != null)
				{
					// The fire spawns 30 units behind the region on z and eases to 12 behind over
					// 1.5 s. Example: with the region at z = 100, it spawns at 70 and settles at
					// 88.
					Vector3 spawnPos = gameObject.transform.position;
					spawnPos.z -= 30.0f;

					Vector3 endPos = gameObject.transform.position;
					endPos.z -= 12.0f;

					Transform deadlyFire = pool.Spawn(prefab, spawnPos, gameObject.transform.rotation);
					deadlyFireObj = deadlyFire.gameObject;
					iTween.MoveTo(deadlyFireObj, iTween.Hash("position", endPos, "time", 1.5f, "easetype", "easeOutExpo"));	
				}
			}

			curSequenceTimer = 0.0f;
			curSequenceState = 1;
		}
		else if(curSequenceState == 1)
		{
			if(curSequenceTimer > 0.6f)
			{
				// The outer door closes 0.6 s in. Adding the 1.1 s and 0.1 s waits that follow,
				// the screen opens about 1.8 s after the dive.
				outerFireDoor.SpawnedObject.SendMessage("CloseDoor");

				curSequenceTimer = 0.0f;
				curSequenceState = 2;
			}
		}
		else if(curSequenceState == 2)
		{
			if(curSequenceTimer > 1.1f)
			{
				curSequenceTimer = 0.0f;
				curSequenceState = 3;
			}
		}
		else if(curSequenceState == 3)
		{
			if(curSequenceTimer > 0.1f)
			{
				mainRoomScreenHandlerComp.gameObject.BroadcastMessage("OpenDoor");
				
				collidingPlayerAIComp.gameObject.transform.position = downstairsScreenStandPos;
				collidingPlayerAIComp.gameObject.transform.rotation = downstairsScreenStandRot;
				collidingPlayerAIComp.gameObject.SendMessage("JumpToLookingAtScreen");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 4;
			}
		}
		else if(curSequenceState == 4)
		{
			if(curSequenceTimer > 0.5f)
			{
				string titleText = "HAZARD " + HazardManager.Singleton.LastHazardLevel + " COMPLETED\n";
				mainRoomScreenHandlerComp.ShowEndOfLevelWindowElement(titleText, string.Empty, 0, 0, 0);

				mainRoomIldingKittiesGroup.BroadcastMessage("KittyCelebration", SendMessageOptions.DontRequireReceiver);

				curSequenceTimer = 0.0f;
				curSequenceState = 5;
			}
		}
		else if(curSequenceState == 5)
		{
			if(curSequenceTimer > 1.7f)
			{
				string descText = "    " + 
					"Jones charged into the fray, saving " + ScoreManager.Singleton.KittiesRescuedLastZone + " kitties " +
					"and " + StoreScreenHandler.GKFontHeader + ScoreManager.Singleton.GoldenKittiesRescuedLastZone + " golden kitties" + "[-]. " + 
					"Beyond the concrete walls, the firestorm rages and grows.\n";

				mainRoomScreenHandlerComp.SetEndOfLevelWindowElementDesc(descText);
				AudioSourceEx.PlayClipAtPointModulated (textPunctuationSound, transform.position, 0.9f, 1.1f, 0.9f, 1.1f);

				MusicManager.Singleton.PlayMusic(MusicManager.MusicTracks.Idyllic, 2.0f);

				curSequenceTimer = 0.0f;
				curSequenceState = 6;
			}
		}
		else if(curSequenceState == 6)
		{
			if(curSequenceTimer > 1.0f)
			{
				mainRoomScreenHandlerComp.SetEndOfLevelWindowElementScore(
					ScoreManager.Singleton.BonusMultForLastHazardLevel, 
					ScoreManager.Singleton.KittyCreditEarnedLastZone, 
					ScoreManager.Singleton.GoldenKittyCreditEarnedLastZone);

				mainRoomScreenHandlerComp.UpdateCurrency();

				AudioSourceEx.PlayClipAtPointModulated (textPunctuationSound, transform.position, 0.9f, 1.1f, 0.9f, 1.1f);

				curSequenceTimer = 0.0f;
				curSequenceState = 7;
			}
		}
		else if(curSequenceState == 7)
		{
			if(curSequenceTimer > 1.5f)
			{
				mainRoomScreenHandlerComp.ShowContinueButton(gameObject, "GenericSequence_ContinueButtonPressed");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 8;
			}
		}
		else if(curSequenceState == 8)
		{
			if(Input.GetButtonDown ("Menu"))
			{
				GenericSequence_ContinueButtonPressed();
			}
		}
		else if(curSequenceState == 9)
		{
			mainRoomScreenHandlerComp.DestroyContinueButton();
			mainRoomScreenHandlerComp.DestroyEndOfLevelWindowElement();
			SetFirehouseSequence(FirehouseSequence.DisplayMissions);
		}
		else if(curSequenceState == 10)
		{
			// Only when IAPManager reports one of its Android store builds is the review request
			// passed on to the EtceteraAndroid plugin, with these numeric arguments. Other
			// platforms skip straight to closing the screen.
			if(IAPManager.Singleton.OnAndroidGooglePlay || IAPManager.Singleton.OnAndroidAmazonAppStore)
			{
				EtceteraAndroid.askForReview(3, 24, 24, "Are you having fun?", "If you are, we'd love a review from you!", IAPManager.Singleton.OnAndroidAmazonAppStore);
			}

			mainRoomScreenHandlerComp.gameObject.BroadcastMessage("CloseDoor");
			
			collidingPlayerAIComp.gameObject.transform.position = downstairsStandPos;
			collidingPlayerAIComp.gameObject.transform.rotation = downstairsStandRot;
			collidingPlayerAIComp.gameObject.SendMessage("JumpFromLookingAtScreen");

			curSequenceTimer = 0.0f;
			curSequenceState = 11;
		}
		else if(curSequenceState == 11)
		{
			if(curSequenceTimer > 0.5f)
			{
				innerFireDoor.SpawnedObject.SendMessage("OpenDoor");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 12;
			}
		}
		else if(curSequenceState == 12)
		{
			if(curSequenceTimer > 0.5f)
			{
				// Continue was already removed at sub-state 9, so this second removal affects
				// nothing visible.
				mainRoomScreenHandlerComp.DestroyContinueButton();	
				SetFirehouseSequence(FirehouseSequence.DownstairsIdle);
			}
		}
	}

	/// <summary>
	/// Tutorial firehouse arrival. It grants 150 credits up front, plays the dive and fire, shows a
	/// text window about currencies, then closes the screen and sends the player upstairs.
	/// </summary>
	private void UpdateEndOfTutorialLevelSequence()
	{
		if(curSequenceState == 0)
		{
			// Credited at sub-state 0, before any text, so the currency shown later already
			// includes the gift the text mentions.
			ScoreManager.Singleton.AddEarnedKittyCredits(150);

			GUIManager.Singleton.SpawnEmptyUI();

			collidingPlayerAIComp.gameObject.SendMessage("DiveIntoFirehouse");

			SpawnPool pool = null;
			PoolManager.Pools.TryGetValue(deadlyFirePool, out pool);
			
			if(pool != null)
			{
				Transform prefab = null;
				pool.prefabs.TryGetValue(deadlyFireType, out prefab);
				
				if(prefab != null)
				{
					Vector3 spawnPos = gameObject.transform.position;
					spawnPos.z -= 30.0f;
					
					Vector3 endPos = gameObject.transform.position;
					endPos.z -= 12.0f;
					
					Transform deadlyFire = pool.Spawn(prefab, spawnPos, gameObject.transform.rotation);
					deadlyFireObj = deadlyFire.gameObject;
					iTween.MoveTo(deadlyFireObj, iTween.Hash("position", endPos, "time", 1.5f, "easetype", "easeOutExpo"));	
				}
			}
			
			curSequenceTimer = 0.0f;
			curSequenceState = 1;
		}
		else if(curSequenceState == 1)
		{
			if(curSequenceTimer > 0.6f)
			{
				outerFireDoor.SpawnedObject.SendMessage("CloseDoor");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 2;
			}
		}
		else if(curSequenceState == 2)
		{
			if(curSequenceTimer > 1.1f)
			{
				curSequenceTimer = 0.0f;
				curSequenceState = 3;
			}
		}
		else if(curSequenceState == 3)
		{
			if(curSequenceTimer > 0.1f)
			{
				mainRoomScreenHandlerComp.gameObject.BroadcastMessage("OpenDoor");
				
				collidingPlayerAIComp.gameObject.transform.position = downstairsScreenStandPos;
				collidingPlayerAIComp.gameObject.transform.rotation = downstairsScreenStandRot;
				collidingPlayerAIComp.gameObject.SendMessage("JumpToLookingAtScreen");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 4;
			}
		}
		else if(curSequenceState == 4)
		{
			if(curSequenceTimer > 0.5f)
			{
				string descText = 	"             Saving kitties gets you " + StoreScreenHandler.kSymbol + "\n" + 
										"       Saving " + StoreScreenHandler.GKFontHeader + "golden kitties" + "[-] gets you " + StoreScreenHandler.GKSymbol + "\n" + 
										"Both are used in the store to upgrade your abilities. We've given you a free 150k, so you can upgrade one right now.\n" +
										"\n" + 
										"To tweak the controls, tap the [00FF00]MENU[-] button in the upper right corner after the tutorial.";
				mainRoomScreenHandlerComp.ShowTextWindowElement(descText);

				curSequenceTimer = 0.0f;
				curSequenceState = 5;
			}
		}
		else if(curSequenceState == 5)
		{
			if(curSequenceTimer > 0.5f)
			{
				mainRoomScreenHandlerComp.ShowContinueButton(gameObject, "GenericSequence_ContinueButtonPressed");

				curSequenceTimer = 0.0f;
				curSequenceState = 6;
			}
		}
		else if(curSequenceState == 6)
		{
			// Continue or Menu moves to 7, which removes the text window and button and closes the
			// screen.
			if(Input.GetButtonDown ("Menu"))
			{
				GenericSequence_ContinueButtonPressed();
			}
		}
		else if(curSequenceState == 7)
		{
			mainRoomScreenHandlerComp.DestroyTextWindowElement();
			mainRoomScreenHandlerComp.DestroyContinueButton();
			mainRoomScreenHandlerComp.gameObject.BroadcastMessage("CloseDoor");
			
			collidingPlayerAIComp.gameObject.transform.position = downstairsStandPos;
			collidingPlayerAIComp.gameObject.transform.rotation = downstairsStandRot;
			collidingPlayerAIComp.gameObject.SendMessage("JumpFromLookingAtScreen");
			
			curSequenceTimer = 0.0f;
			curSequenceState = 8;
		}
		else if(curSequenceState == 8)
		{
			if(curSequenceTimer > 0.5f)
			{
				innerFireDoor.SpawnedObject.SendMessage("OpenDoor");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 9;
			}
		}
		else if(curSequenceState == 9)
		{
			// The tutorial is reported finished and the upstairs request raised together.
			// DownstairsIdle then starts GoUpstairs, and UpstairsIdle in the tutorial firehouse
			// requests the next level.
			if(curSequenceTimer > 0.5f)
			{
				MetricsManager.Singleton.FinishedTutorial();
				movePlayerUpstairs = true;
				GlobalManagers.Singleton.TutorialCompleted();
				SetFirehouseSequence(FirehouseSequence.DownstairsIdle);
			}
		}
	}

	/// <summary>
	/// Shows only the missions screen from the room. It closes the run-button screen and inner
	/// door, moves the player to the screen, runs DisplayMissions (called at 3, resumed at 4), then
	/// reverses the setup.
	/// </summary>
	private void UpdateShowJustMissionsSequence()
	{
		if(curSequenceState == 0)
		{
			GUIManager.Singleton.SpawnEmptyUI();
			
			// The run-button screen closes first and the inner door 0.2 s later, before the screen
			// opens another 0.2 s after that.
			runButtonScreen.SendMessage("CloseDoor");

			curSequenceTimer = 0.0f;
			curSequenceState = 1;
		}
		else if(curSequenceState == 1)
		{
			if(curSequenceTimer > 0.2f)
			{
				innerFireDoor.SpawnedObject.SendMessage("CloseDoor");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 2;
			}
		}
		else if(curSequenceState == 2)
		{
			if(curSequenceTimer > 0.2f)
			{
				mainRoomScreenHandlerComp.gameObject.BroadcastMessage("OpenDoor");
				
				collidingPlayerAIComp.gameObject.transform.position = downstairsScreenStandPos;
				collidingPlayerAIComp.gameObject.transform.rotation = downstairsScreenStandRot;
				collidingPlayerAIComp.gameObject.SendMessage("JumpToLookingAtScreen");

				// Clears leftover continue and text elements so the missions elements appear on an
				// empty screen.
				mainRoomScreenHandlerComp.DestroyContinueButton();
				mainRoomScreenHandlerComp.DestroyTextWindowElement();
				
				curSequenceTimer = 0.0f;
				curSequenceState = 3;
			}
		}
		else if(curSequenceState == 3)
		{
			if(curSequenceTimer > 0.3f)
			{
				SetFirehouseSequence(FirehouseSequence.DisplayMissions);
			}
		}
		else if(curSequenceState == 4)
		{
			// Reached when DisplayMissions returns with prevSequenceState 3 plus 1.
			mainRoomScreenHandlerComp.gameObject.BroadcastMessage("CloseDoor");
			
			collidingPlayerAIComp.gameObject.transform.position = downstairsStandPos;
			collidingPlayerAIComp.gameObject.transform.rotation = downstairsStandRot;
			collidingPlayerAIComp.gameObject.SendMessage("JumpFromLookingAtScreen");
			
			curSequenceTimer = 0.0f;
			curSequenceState = 5;
		}
		else if(curSequenceState == 5)
		{
			if(curSequenceTimer > 0.5f)
			{
				innerFireDoor.SpawnedObject.SendMessage("OpenDoor");

				curSequenceTimer = 0.0f;
				curSequenceState = 6;
			}
		}
		else if(curSequenceState == 6)
		{
			if(curSequenceTimer > 0.5f)
			{
				mainRoomScreenHandlerComp.DestroyContinueButton();
				SetFirehouseSequence(FirehouseSequence.DownstairsIdle);
			}
		}
	}

	/// <summary>
	/// Sub-sequence shared by Death, end of level and ShowJustMissions. It animates the three
	/// missions one by one, then shows the leaderboard, then returns to its caller at the next
	/// sub-state.
	/// </summary>
	public void UpdateDisplayMissionsSequence()
	{
		// Deliberately not else-if: sub-state 0 falls through into 1 in the same frame.
		if(curSequenceState == 0)
		{
			curSequenceState = 1;
		}

		if(curSequenceState == 1)
		{
			AudioSourceEx.PlayClipAtPointModulated (textPunctuationSound, transform.position, 0.9f, 1.1f, 0.9f, 1.1f);
			
			mainRoomScreenHandlerComp.ShowFirstMissionElement();
			mainRoomScreenHandlerComp.ShowSecondMissionElement();
			mainRoomScreenHandlerComp.ShowThirdMissionElement();

			mainRoomScreenHandlerComp.UpdateCurrency();
			
			curSequenceTimer = 0.0f;
			curSequenceState = 2;
		}
		else if(curSequenceState == 2)
		{
			if(curSequenceTimer > 0.5f)
			{
				// Each UpdateXMissionElement call returns whether that mission completed. A
				// completed mission gets an extra step (3, 5 or 7) for its completion animation;
				// otherwise the next mission comes after a full update wait.
				bool firstMissionComplete = mainRoomScreenHandlerComp.UpdateFirstMissionElement();

				curSequenceState = 4;
				curSequenceTimer = 0.0f;

				if(firstMissionComplete)
				{
					curSequenceState = 3;
				}
			}
		}
		else if(curSequenceState == 3)
		{
			// After the completion animation, currency is refreshed and the element is rebuilt,
			// presumably showing the mission that now stands in its slot.
			if(curSequenceTimer > MissionProgressElementHandler.MissionCompletionTime)
			{
				mainRoomScreenHandlerComp.UpdateCurrency();

				AudioSourceEx.PlayClipAtPointModulated (textPunctuationSound, transform.position, 0.9f, 1.1f, 0.9f, 1.1f);

				mainRoomScreenHandlerComp.DestroyFirstMissionElement();
				mainRoomScreenHandlerComp.ShowFirstMissionElement();
				
				curSequenceState = 4;
				// Presetting the timer to the update threshold makes the next check, which needs
				// the timer to exceed it, pass on the next frame with any positive frame time. The
				// next mission updates immediately instead of waiting again.
				curSequenceTimer = MissionProgressElementHandler.MissionUpdateTime;
			}
		}
		else if(curSequenceState == 4)
		{
			// After a mission that did not complete, the timer was reset to 0, so this waits the
			// full MissionUpdateTime.
			if(curSequenceTimer > MissionProgressElementHandler.MissionUpdateTime)
			{	
				bool secondMissionComplete = mainRoomScreenHandlerComp.UpdateSecondMissionElement();

				curSequenceState = 6;
				curSequenceTimer = 0.0f;
				
				if(secondMissionComplete)
				{
					curSequenceState = 5;
				}
			}
		}
		else if(curSequenceState == 5)
		{
			if(curSequenceTimer > MissionProgressElementHandler.MissionCompletionTime)
			{
				mainRoomScreenHandlerComp.UpdateCurrency();

				AudioSourceEx.PlayClipAtPointModulated (textPunctuationSound, transform.position, 0.9f, 1.1f, 0.9f, 1.1f);

				mainRoomScreenHandlerComp.DestroySecondMissionElement();
				mainRoomScreenHandlerComp.ShowSecondMissionElement();

				curSequenceState = 6;
				curSequenceTimer = MissionProgressElementHandler.MissionUpdateTime;
			}
		}
		else if(curSequenceState == 6)
		{
			if(curSequenceTimer > MissionProgressElementHandler.MissionUpdateTime)
			{
				bool thirdMissionComplete = mainRoomScreenHandlerComp.UpdateThirdMissionElement();

				curSequenceState = 8;
				curSequenceTimer = 0.0f;
				
				if(thirdMissionComplete)
				{
					curSequenceState = 7;
				}
			}
		}
		else if(curSequenceState == 7)
		{
			if(curSequenceTimer > MissionProgressElementHandler.MissionCompletionTime)
			{
				mainRoomScreenHandlerComp.UpdateCurrency();

				AudioSourceEx.PlayClipAtPointModulated (textPunctuationSound, transform.position, 0.9f, 1.1f, 0.9f, 1.1f);

				mainRoomScreenHandlerComp.DestroyThirdMissionElement();
				mainRoomScreenHandlerComp.ShowThirdMissionElement();

				curSequenceState = 8;
				curSequenceTimer = MissionProgressElementHandler.MissionUpdateTime;
			}
		}
		else if(curSequenceState == 8)
		{
			{
				// No timer check here: continue appears on the frame after the third mission is
				// processed.
				mainRoomScreenHandlerComp.ShowContinueButton(gameObject, "GenericSequence_ContinueButtonPressed");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 9;
			}
		}
		else if(curSequenceState == 9)
		{
			if(Input.GetButtonDown ("Menu"))
			{
				GenericSequence_ContinueButtonPressed();
			}
		}
		else if(curSequenceState == 10)
		{
			mainRoomScreenHandlerComp.DestroyFirstMissionElement();
			mainRoomScreenHandlerComp.DestroySecondMissionElement();
			mainRoomScreenHandlerComp.DestroyThirdMissionElement();

			// Goal progress is cleared and saved once per visit, after all three missions have
			// shown their results.
			MissionManager.Singleton.ClearAllGoalProgress();
			MissionManager.Singleton.SaveMissionData();

			curSequenceTimer = 0.0f;
			curSequenceState = 11;

			// The best score is only raised when the last score is strictly higher; equal scores
			// leave it unchanged.
			if(ScoreManager.Singleton.LastLeaderboardScore > ScoreManager.Singleton.HighestLeaderboardScore)
			{
				ScoreManager.Singleton.HighestLeaderboardScore = ScoreManager.Singleton.LastLeaderboardScore;
			}
			
			mainRoomScreenHandlerComp.DestroyContinueButton();
			mainRoomScreenHandlerComp.ShowLeaderboardElement(ScoreManager.Singleton.LastLeaderboardScore, ScoreManager.Singleton.HighestLeaderboardScore);
			mainRoomScreenHandlerComp.ShowTweetScoreButton(gameObject, "GenericSequence_TweetKittiesRescuedLastRunButtonPressed");
			mainRoomScreenHandlerComp.ShowContinueButton(gameObject, "GenericSequence_ContinueButtonPressed");

			AudioSourceEx.PlayClipAtPointModulated (textPunctuationSound, transform.position, 0.9f, 1.1f, 0.9f, 1.1f);

			curSequenceTimer = 0.0f;
			curSequenceState = 11;
		}
		else if(curSequenceState == 11)
		{
			if(Input.GetButtonDown ("Menu"))
			{
				GenericSequence_ContinueButtonPressed();
			}
		}
		else if(curSequenceState == 12)
		{
			// The tweet handler destroys its button when pressed. Reaching here with the button
			// still shown means it was not used, and only in that case is the metric reported.
			if(mainRoomScreenHandlerComp.IsTweetScoreButtonShown() == true)
			{
				MetricsManager.Singleton.ScoreTweet(GameStateManager.Singleton.IsTimeForRewardedTweet, true);
			}
		
			mainRoomScreenHandlerComp.DestroyTweetScoreButton();
			mainRoomScreenHandlerComp.DestroyLeaderboardElement();
			mainRoomScreenHandlerComp.DestroyContinueButton();
			
			// SetFirehouseSequence overwrites prevSequenceState with this sequence's own state
			// (12), so the caller's sub-state is saved first. Example: called from Death at 9, it
			// resumes Death at 10.
			int returnSequenceState = prevSequenceState;
			SetFirehouseSequence(prevFirehouseSequence);
			
			curSequenceState = returnSequenceState + 1;
		}
	}

	/// <summary>
	/// Same screen setup and teardown as ShowJustMissions, but runs DisplayDailyRewards (called at
	/// 3, resumed at 4).
	/// </summary>
	private void UpdateShowJustDailyRewardsSequence()
	{
		if(curSequenceState == 0)
		{
			GUIManager.Singleton.SpawnEmptyUI();
			
			runButtonScreen.SendMessage("CloseDoor");
			
			curSequenceTimer = 0.0f;
			curSequenceState = 1;
		}
		else if(curSequenceState == 1)
		{
			if(curSequenceTimer > 0.2f)
			{
				innerFireDoor.SpawnedObject.SendMessage("CloseDoor");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 2;
			}
		}
		else if(curSequenceState == 2)
		{
			if(curSequenceTimer > 0.2f)
			{
				mainRoomScreenHandlerComp.gameObject.BroadcastMessage("OpenDoor");
				
				collidingPlayerAIComp.gameObject.transform.position = downstairsScreenStandPos;
				collidingPlayerAIComp.gameObject.transform.rotation = downstairsScreenStandRot;
				collidingPlayerAIComp.gameObject.SendMessage("JumpToLookingAtScreen");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 3;
			}
		}
		else if(curSequenceState == 3)
		{
			if(curSequenceTimer > 0.3f)
			{
				SetFirehouseSequence(FirehouseSequence.DisplayDailyRewards);
			}
		}
		else if(curSequenceState == 4)
		{
			mainRoomScreenHandlerComp.gameObject.BroadcastMessage("CloseDoor");
			
			collidingPlayerAIComp.gameObject.transform.position = downstairsStandPos;
			collidingPlayerAIComp.gameObject.transform.rotation = downstairsStandRot;
			collidingPlayerAIComp.gameObject.SendMessage("JumpFromLookingAtScreen");
			
			curSequenceTimer = 0.0f;
			curSequenceState = 5;
		}
		else if(curSequenceState == 5)
		{
			if(curSequenceTimer > 0.5f)
			{
				innerFireDoor.SpawnedObject.SendMessage("OpenDoor");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 6;
			}
		}
		else if(curSequenceState == 6)
		{
			if(curSequenceTimer > 0.5f)
			{
				SetFirehouseSequence(FirehouseSequence.DownstairsIdle);
			}
		}
	}

	/// <summary>
	/// First-time prompt. It offers the tutorial (to 7 through
	/// TutorialSequence_GoToTutorialButtonPressed) or skip (to 5). Skipping grants credits and
	/// offers the store (6 to 7 with the upstairs request); both paths end in DownstairsIdle.
	/// </summary>
	private void UpdateShowTutorialPromptSequence()
	{
		if(curSequenceState == 0)
		{
			GUIManager.Singleton.SpawnEmptyUI();
			
			runButtonScreen.SendMessage("CloseDoor");
			
			curSequenceTimer = 0.0f;
			curSequenceState = 1;
		}
		else if(curSequenceState == 1)
		{
			if(curSequenceTimer > 0.2f)
			{
				innerFireDoor.SpawnedObject.SendMessage("CloseDoor");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 2;
			}
		}
		else if(curSequenceState == 2)
		{
			if(curSequenceTimer > 0.2f)
			{
				mainRoomScreenHandlerComp.gameObject.BroadcastMessage("OpenDoor");
				
				collidingPlayerAIComp.gameObject.transform.position = downstairsScreenStandPos;
				collidingPlayerAIComp.gameObject.transform.rotation = downstairsScreenStandRot;
				collidingPlayerAIComp.gameObject.SendMessage("JumpToLookingAtScreen");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 3;
			}
		}
		else if(curSequenceState == 3)
		{
			if(curSequenceTimer > 0.3f)
			{
				mainRoomScreenHandlerComp.ShowTextWindowElement("Welcome to Jones On Fire." + "\n\n" + 
				                                                "It looks like this is your first time playing the game. Would you like to check out the tutorial?" + "\n\n" +
				                                                "It's super short and super useful, we super swear.");

				mainRoomIldingKittiesGroup.BroadcastMessage("KittyCelebration", SendMessageOptions.DontRequireReceiver);

				// Buttons report back to this object by method name. The tutorial button jumps
				// three states; skip advances one.
				mainRoomScreenHandlerComp.ShowTutorialButton(gameObject, "TutorialSequence_GoToTutorialButtonPressed");
				mainRoomScreenHandlerComp.ShowSkipStoreButton(gameObject, "GenericSequence_ContinueButtonPressed");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 4;
			}
		}
		else if(curSequenceState == 4)
		{
			// Menu chooses the tutorial here, not skip.
			if(Input.GetButtonDown ("Menu"))
			{
				TutorialSequence_GoToTutorialButtonPressed();
			}
		}
		else if(curSequenceState == 5)
		{
			// Skipping marks the tutorial done, so the next idle poll no longer raises the prompt.
			MetricsManager.Singleton.SkippedTutorial();
			GameStateManager.Singleton.TutorialCompleted();
			mainRoomScreenHandlerComp.DestroyTutorialButton();

			// The same 150-credit gift that the tutorial ending grants. Currency is refreshed
			// right away so the text's claim is visible.
			ScoreManager.Singleton.AddEarnedKittyCredits(150);
			mainRoomScreenHandlerComp.UpdateCurrency();

			mainRoomScreenHandlerComp.UpdateTextWindowElement(
				"If you're skipping the tutorial, we recommend going to the [00FF00]UPGRADES[-] store, and buying the [00FF00]OUTRUN THE FIRE[-] ability.\n\n"
				+ "We've given you a free 150k, so that you can do that right now - once you're looking at [00FF00]UPGRADES[-], you'll tap [00FF00]ABILITIES[-] then [00FF00]OUTRUN THE FIRE[-].\n");

			AudioSourceEx.PlayClipAtPointModulated (textPunctuationSound, transform.position, 0.9f, 1.1f, 0.9f, 1.1f);

			mainRoomScreenHandlerComp.ShowGoToStoreButton(gameObject, "GenericSequence_GoToStoreButtonPressed");

			curSequenceTimer = 0.0f;
			curSequenceState = 6;
		}
		else if(curSequenceState == 6)
		{
			// In this step only the store button or Menu can advance, and both go to 7 with the
			// upstairs request raised.
			if(Input.GetButtonDown ("Menu"))
			{
				GenericSequence_GoToStoreButtonPressed();
			}
		}
		else if(curSequenceState == 7)
		{
			mainRoomScreenHandlerComp.gameObject.BroadcastMessage("CloseDoor");
			
			collidingPlayerAIComp.gameObject.transform.position = downstairsStandPos;
			collidingPlayerAIComp.gameObject.transform.rotation = downstairsStandRot;
			collidingPlayerAIComp.gameObject.SendMessage("JumpFromLookingAtScreen");
			
			curSequenceTimer = 0.0f;
			curSequenceState = 8;
		}
		else if(curSequenceState == 8)
		{
			if(curSequenceTimer > 0.5f)
			{
				innerFireDoor.SpawnedObject.SendMessage("OpenDoor");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 9;
			}
		}
		else if(curSequenceState == 9)
		{
			if(curSequenceTimer > 0.5f)
			{
				// The screen is reset, since both paths can leave prompt elements behind.
				mainRoomScreenHandlerComp.ResetScreen();
				SetFirehouseSequence(FirehouseSequence.DownstairsIdle);
			}
		}
	}

	/// <summary>
	/// Shows a due daily reward and then a news message with a link/skip choice. Without a due
	/// reward it jumps straight to the news (10). It ends by resuming the caller one sub-state
	/// later.
	/// </summary>
	public void UpdateDisplayDailyRewardsSequence()
	{
		if(curSequenceState == 0)
		{
			// The reward is re-checked here because the idle poll that raised the request ran at
			// least one step earlier.
			if(GameStateManager.Singleton.IsTimeForDailyRewards)
			{
				curSequenceState = 1;
			}
			else
			{
				curSequenceState = 10;
			}
		}
		else if(curSequenceState == 1)
		{		
			string announceText = "DAILY REWARD PRIMED\nREWARD: CATULATING";
			mainRoomScreenHandlerComp.ShowTextWindowElement(announceText);
			
			AudioSourceEx.PlayClipAtPointModulated (textPunctuationSound, transform.position, 0.9f, 1.1f, 0.9f, 1.1f);
			// The animated dots run for 2.0 s before the reward is revealed.
			mainRoomScreenHandlerComp.SetTextWindowElementDotDotDot(true);
			
			curSequenceTimer = 0.0f;
			curSequenceState = 2;
		}
		else if(curSequenceState == 2)
		{
			if(curSequenceTimer > 2.0f)
			{
				mainRoomScreenHandlerComp.SetTextWindowElementDotDotDot(false);
				mainRoomIldingKittiesGroup.BroadcastMessage("KittyCelebration", SendMessageOptions.DontRequireReceiver);

				// Small rewards go to 5 and large ones to 7; each updates the text and then shows
				// continue.
				GameStateManager.DailyRewards curReward = GameStateManager.Singleton.CurDailyReward;
				if(curReward == GameStateManager.DailyRewards.SmallGKAmount)
				{
					curSequenceTimer = 0.0f;
					curSequenceState = 5;
				}
				else if(curReward == GameStateManager.DailyRewards.LargeGKAmount)
				{
					curSequenceTimer = 0.0f;
					curSequenceState = 7;
				}
				
				// The reward is recorded and currency refreshed in the same frame as the reveal,
				// before the amount text appears.
				GameStateManager.Singleton.DailyRewardDisplayed();
				mainRoomScreenHandlerComp.UpdateCurrency();
			}
		}
		else if(curSequenceState == 5)
		{
			string announceText = "DAILY REWARD: " + StoreScreenHandler.GKFontHeader + GameStateManager.Singleton.SmallDailyGKRewardAmount + StoreScreenHandler.GKSymbol + "[-]" + "\n" + 
				"\n" + 
				"To show their love of Jones, the kitties scraped their pennies together into a small gift." + "\n" + 
				"\n" + 
				"HOURS UNTIL NEXT REWARD: " + GameStateManager.HoursBetweenDailyRewards;
			
			mainRoomScreenHandlerComp.UpdateTextWindowElement(announceText);
			
			curSequenceTimer = 0.0f;
			curSequenceState = 6;
		}
		else if(curSequenceState == 6)
		{
				// Continue from 9 goes to 10, so the news screen always follows a reward.
				mainRoomScreenHandlerComp.ShowContinueButton(gameObject, "GenericSequence_ContinueButtonPressed");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 9;
		}
		else if(curSequenceState == 7)
		{
			string announceText = "DAILY REWARD: " + StoreScreenHandler.GKFontHeader + GameStateManager.Singleton.LargeDailyGKRewardAmount + StoreScreenHandler.GKSymbol + "[-]" + "\n" + 
				"\n" + 
				"One of the kitties won at lotto, and shared their windfall. Kitties are surprisingly lucky." + "\n" + 
				"\n" + 
				"HOURS UNTIL NEXT REWARD: " + GameStateManager.HoursBetweenDailyRewards;
			
			mainRoomScreenHandlerComp.UpdateTextWindowElement(announceText);
			
			curSequenceTimer = 0.0f;
			curSequenceState = 8;
		}
		else if(curSequenceState == 8)
		{
				mainRoomScreenHandlerComp.ShowContinueButton(gameObject, "GenericSequence_ContinueButtonPressed");
				
				curSequenceTimer = 0.0f;
				curSequenceState = 9;
		}
		else if(curSequenceState == 9)
		{
			if(Input.GetButtonDown ("Menu"))
			{
				GenericSequence_ContinueButtonPressed();
			}
		}
		else if(curSequenceState == 10)
		{
			// Continue from the reward is removed because this step uses the store and skip
			// buttons instead.
			mainRoomScreenHandlerComp.DestroyContinueButton();
			string announceText = "LATEST NEWS: We've begun showing off our NEW game! It's called HOT TIN ROOF, and it's a side-scrolling noir detective game with kitties in fedoras!" + "\n\nWant to check it out?";
			mainRoomScreenHandlerComp.UpdateTextWindowElement(announceText);
			mainRoomScreenHandlerComp.ShowGoToStoreButton(gameObject, "GenericSequence_GoToHotTinRoofButtonPressed");
			mainRoomScreenHandlerComp.ShowSkipStoreButton(gameObject, "GenericSequence_ContinueButtonPressed");
			
			curSequenceTimer = 0.0f;
			curSequenceState = 11;
		}
		else if(curSequenceState == 11)
		{
			// Menu takes the link option, which opens the page and then advances to 12 like skip.
			if(Input.GetButtonDown ("Menu"))
			{
				GenericSequence_GoToHotTinRoofButtonPressed();
			}
		}
		else if(curSequenceState == 12)
		{
			mainRoomScreenHandlerComp.DestroyTextWindowElement();
			mainRoomScreenHandlerComp.DestroyContinueButton();
			mainRoomScreenHandlerComp.DestroyGoToStoreButton();
			mainRoomScreenHandlerComp.DestroySkipStoreButton();
			// Saves the caller's sub-state before SetFirehouseSequence overwrites it. Example:
			// ShowJustDailyRewards called at 3 resumes at 4.
			int returnSequenceState = prevSequenceState;
			SetFirehouseSequence(prevFirehouseSequence);
			
			curSequenceState = returnSequenceState + 1;
		}
	}

	/// <summary>
	/// Moves the player to the upstairs pose, runs the stair animation, opens the store screen
	/// after 1.0 s, moves to the store screen pose 0.5 s later, and settles into UpstairsIdle after
	/// another 0.5 s.
	/// </summary>
	private void UpdateGoUpstairs()
	{
		if(curSequenceState == 0)
		{
			GUIManager.Singleton.SpawnEmptyUI();
			// The player is teleported before the animation, so the run starts from the upstairs
			// marker.
			collidingPlayerAIComp.gameObject.transform.position = upstairsStandPos;
			collidingPlayerAIComp.gameObject.transform.rotation = upstairsStandRot;
			collidingPlayerAIComp.gameObject.SendMessage("RunUpFirehouseStairs");

			curSequenceState = 1;
			curSequenceTimer = 0.0f;
		}
		else if(curSequenceState == 1)
		{
			if(curSequenceTimer > 1.0f)
			{
				storeScreenHandlerComp.gameObject.BroadcastMessage("OpenDoor");
				curSequenceState = 2;
				curSequenceTimer = 0.0f;
			}
		}
		else if(curSequenceState == 2)
		{
			if(curSequenceTimer > 0.5f)
			{
				collidingPlayerAIComp.gameObject.transform.position = upstairsScreenStandPos;
				collidingPlayerAIComp.gameObject.transform.rotation = upstairsScreenStandRot;
				collidingPlayerAIComp.gameObject.SendMessage("JumpToLookingAtScreen");

				curSequenceState = 3;
				curSequenceTimer = 0.0f;
			}
		}
		else if(curSequenceState == 3)
		{
			if(curSequenceTimer > 0.5f)
			{
				SetFirehouseSequence(FirehouseSequence.UpstairsIdle);
			}
		}
	}

	/// <summary>
	/// Closes the store screen, steps back from it, then after 0.2 s moves the player downstairs
	/// for the pole slide and reaches DownstairsIdle 0.5 s later.
	/// </summary>
	private void UpdateGoDownstairs()
	{
		if(curSequenceState == 0)
		{
			storeScreenHandlerComp.gameObject.BroadcastMessage("CloseDoor");
			collidingPlayerAIComp.gameObject.transform.position = upstairsStandPos;
			collidingPlayerAIComp.gameObject.transform.rotation = upstairsStandRot;
			collidingPlayerAIComp.gameObject.SendMessage("JumpFromLookingAtScreen");
			GUIManager.Singleton.SpawnEmptyUI();

			curSequenceState = 1;
			curSequenceTimer = 0.0f;
		}
		else if(curSequenceState == 1)
		{
			if(curSequenceTimer > 0.2f)
			{
				collidingPlayerAIComp.gameObject.transform.position = downstairsStandPos;
				collidingPlayerAIComp.gameObject.transform.rotation = downstairsStandRot;
				collidingPlayerAIComp.gameObject.SendMessage("SlideDownFirehousePole");

				curSequenceState = 2;
				curSequenceTimer = 0.0f;
			}
		}
		else if(curSequenceState == 2)
		{
			if(curSequenceTimer > 0.5f)
			{
				SetFirehouseSequence(FirehouseSequence.DownstairsIdle);
			}
		}
	}

	/// <summary>
	/// Reads the four stand poses from named markers. Each missing marker logs and stops, which
	/// leaves that pose and all later ones at their default values and skips the currency reset.
	/// </summary>
	public void OnSpawned()
	{
		GameObject standPosObj = GameObject.Find("Firehouse Main Room Downstairs Stand Pos");
		if(standPosObj == null)
		{
			print ("Error - FirehouseMainRoomRegion '" + gameObject.name + "' lacks a 'Firehouse Main Room Downstairs Stand Pos' object.");
			return;
		}

		downstairsStandPos = standPosObj.transform.position;
		downstairsStandRot = standPosObj.transform.rotation;

		GameObject standScreenObj = GameObject.Find("Firehouse Main Room Downstairs Screen Stand Pos");
		if(standScreenObj == null)
		{
			print ("Error - FirehouseMainRoomRegion '" + gameObject.name + "' lacks a 'Firehouse Main Room Downstairs Screen Stand Pos' object.");
			return;
		}
		
		downstairsScreenStandPos = standScreenObj.transform.position;
		downstairsScreenStandRot = standScreenObj.transform.rotation;

		GameObject standUpstairsObj = GameObject.Find("Firehouse Main Room Upstairs Stand Pos");
		if(standUpstairsObj == null)
		{
			print ("Error - FirehouseMainRoomRegion '" + gameObject.name + "' lacks a 'Firehouse Main Room Upstairs Stand Pos' object.");
			return;
		}

		upstairsStandPos = standUpstairsObj.transform.position;
		upstairsStandRot = standUpstairsObj.transform.rotation;

		GameObject standUpstairsScreenObj = GameObject.Find("Firehouse Main Room Upstairs Screen Stand Pos");
		if(standUpstairsScreenObj == null)
		{
			print ("Error - FirehouseMainRoomRegion '" + gameObject.name + "' lacks a 'Firehouse Main Room Upstairs Screen Stand Pos' object.");
			return;
		}
		
		upstairsScreenStandPos = standUpstairsScreenObj.transform.position;
		upstairsScreenStandRot = standUpstairsScreenObj.transform.rotation;

		// The shown currency is cleared only after all four markers were found.
		mainRoomScreenHandlerComp.ClearCurrency();
	}

	public void OnDespawned()
	{

	}

	/// <summary>
	/// Writes the same text to both the room label and the store label, for example "HAZARD LEVEL"
	/// with the current level on the next line.
	/// </summary>
	public void UpdateHazardDisplays()
	{
		string hazardText = "HAZARD LEVEL\n" + HazardManager.Singleton.CurHazardLevel;
		mainRoomHazardLabel.text = hazardText;
		storeHazardLabel.text = hazardText;
	}

	/// <summary>
	/// The room counts as set up while its UI is active. Another UI replacing it, such as
	/// SpawnEmptyUI, makes DownstairsIdle rebuild it and reopen the doors.
	/// </summary>
	private bool IsDownstairsRoomSetup()
	{
		return GUIManager.Singleton.IsFirehouseMainRoomUIActive();
	}

	private void SetupDownstairsRoom()
	{
		GUIManager.Singleton.SpawnFirehouseMainRoomUI();

		UpdateHazardDisplays();
	}

	private bool IsUpstairsRoomSetup()
	{
		return GUIManager.Singleton.IsFirehouseShopUIActive();
	}

	/// <summary>
	/// The pole buttons exist only in the shop UI, so they are found and wired after it is spawned.
	/// GameObject.Find only returns active objects.
	/// </summary>
	private void SetupUpstairsRoom()
	{
		GUIManager.Singleton.SpawnFirehouseShopUI();

		UpdateHazardDisplays();

		// Both pole buttons send GoDownstairs to this region.
		GameObject backUIButtonObj = GameObject.Find("UI Pole Button 1");
		UIButtonMessage backUIButton = backUIButtonObj.GetComponent<UIButtonMessage>();
		backUIButton.target = gameObject;
		backUIButton.functionName = "GoDownstairs";

		backUIButtonObj = GameObject.Find("UI Pole Button 2");
		backUIButton = backUIButtonObj.GetComponent<UIButtonMessage>();
		backUIButton.target = gameObject;
		backUIButton.functionName = "GoDownstairs";
	}

	/// <summary>
	/// UI entry point. It is ignored outside DownstairsIdle, so it cannot interrupt a running
	/// sequence.
	/// </summary>
	public void ShowJustMissions()
	{
		if(curFirehouseSequence != FirehouseSequence.DownstairsIdle)
		{
			return;
		}

		showJustMissions = true;
	}

	/// <summary>
	/// Accepted only in DownstairsIdle. It reports a store visit with false, where the in-sequence
	/// store buttons pass true.
	/// </summary>
	public void GoUpstairs()
	{
		if(curFirehouseSequence != FirehouseSequence.DownstairsIdle)
		{
			return;
		}

		MetricsManager.Singleton.WentToStore (false);

		movePlayerUpstairs = true;
	}

	/// <summary>
	/// Accepted only in UpstairsIdle. When the store is on its top level (Invalid, Idle or category
	/// buttons) it requests leaving; otherwise it forwards as the store's back button, so the pole
	/// steps back one store screen first.
	/// </summary>
	public void GoDownstairs()
	{
		if(curFirehouseSequence != FirehouseSequence.UpstairsIdle)
		{
			return;
		}

		if(storeScreenHandlerComp.CurSequence == StoreScreenHandler.StoreScreenSequence.Invalid			||
		   storeScreenHandlerComp.CurSequence == StoreScreenHandler.StoreScreenSequence.Idle				||
		   storeScreenHandlerComp.CurSequence == StoreScreenHandler.StoreScreenSequence.ShowCategoryButtons	)
		{
			movePlayerDownstairs = true;
		}
		else
		{
			storeScreenHandlerComp.SendMessage("BackButtonPressed");
		}
	}

	/// <summary>
	/// Accepted only in DownstairsIdle. Update picks the scene and sends the player to the hallway
	/// next frame, unless a higher-priority request is pending.
	/// </summary>
	public void GoToChoiceHallway()
	{
		if(curFirehouseSequence != FirehouseSequence.DownstairsIdle)
		{
			return;
		}

		movePlayerToNextLevel = true;
	}

	/// <summary>
	/// Takes over the player: manual input and side-scroll correction are turned off, and the next
	/// Update handles the entry.
	/// </summary>
	public override void OnPlayerEnter(SideScrollingRunnerPlayerAI enteringPlayerAIComp)
	{
		base.OnPlayerEnter(enteringPlayerAIComp);

		collidingPlayerAIComp = enteringPlayerAIComp;
		collidingPlayerAIComp.ManualInputEnabled = false;
		collidingPlayerAIComp.SideScrollingCorrectionEnabled = false;
		doPlayerEntry = true;
	}

	/// <summary>
	/// Drops the player and any pending entry. Invalid has no step, so all sequence stepping stops,
	/// and the empty UI replaces any room or shop UI.
	/// </summary>
	public override void OnPlayerExit(SideScrollingRunnerPlayerAI exitingPlayerAIComp)
	{
		base.OnPlayerExit(exitingPlayerAIComp);

		collidingPlayerAIComp = null;
		doPlayerEntry = false;

		SetFirehouseSequence(FirehouseSequence.Invalid);
		GUIManager.Singleton.SpawnEmptyUI();
	}
}
