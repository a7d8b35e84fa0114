/*
 * Tracks three concurrent player missions, saves their progress and completion to PlayerPrefs, and
 * pays golden or regular kitty credit rewards when targets are met. Gameplay code feeds per-goal
 * counters through AddProgressTowardGoal. UpdateFirstMission, UpdateSecondMission and
 * UpdateThirdMission then fold each counter into the matching slot's progress and clear the
 * counter. When a slot reaches its target, the Update method marks the definition done, pays the
 * reward and pulls the next unfinished definition into the slot. The three Update calls must run
 * in first, second, third order, because a counter is kept only for a later slot with the same
 * goal and the third slot always clears it.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {

	/// <summary>
	/// Each value indexes goalProgress and GoalDescriptions, and GoalTotal is the count of goals
	/// that sizes both arrays, so a new goal goes before GoalTotal and needs a description at the
	/// same position. Saved goal progress is stored by position, so reordering values would move
	/// saved counters to different goals.
	/// </summary>
	public enum GoalType {
		BeatLevel = 0,
		SmashFire,
		JumpLog,
		BreakBushes,
		TouchLog,
		CollectKitties,
		CollectGoldenKitties,
		CollectKittiesViaMagnet,
		TakeDamageWhileInvuln,
		HealDamage,
		EscapeFire,
		SlideUnderLog,
		Stumble,
		GetBurned,
		HitWall,
		SuperJump,
		AirCharge,
		BuyBoost,
		GoalTotal
	}

	/// <summary>
	/// None makes GiveRewardForMission pay nothing and makes the Get methods skip the multiplier.
	/// K_Gift pays regular kitty credits and GK_Gift pays golden kitty credits. Every definition in
	/// the table below uses GK_Gift.
	/// </summary>
	public enum RewardType {
		None = 0,
		K_Gift,
		GK_Gift
	}

	/// <summary>
	/// One entry of the mission table: the goal counted, the amount needed, the display name, and
	/// the base reward before any multiplier.
	/// </summary>
	public class MissionDef {
		public GoalType type;
		public int target;
		public string name;
		public RewardType rewardType;
		public int rewardAmount;

		public MissionDef(GoalType newType, int newTarget, string newName, RewardType newRewardType, int newRewardAmount) {
			type = newType;
			target = newTarget;
			name = newName;
			rewardType = newRewardType;
			rewardAmount = newRewardAmount;
		}
	}

	/// <summary>
	/// Assigned in Awake, so it is null until this component has awoken.
	/// </summary>
	private static MissionManager singleton = null;
	public static MissionManager Singleton { get { return singleton; } }

	/// <summary>
	/// One completion flag per entry of missionDefinitions, matched by index, and saved as a string
	/// of '0' and '1' characters.
	/// </summary>
	private bool[]          missionCompletes;
	/// <summary>
	/// Each slot holds an index into missionDefinitions, or -1 when empty, plus its own progress,
	/// which is kept apart from the shared goal counters. Validation picks an index not held by the
	/// other two slots.
	/// </summary>
	private int             curFirstMissionIndex = -1;
	private int             curFirstMissionProgress;
	private int             curSecondMissionIndex = -1;
	private int             curSecondMissionProgress;
	private int             curThirdMissionIndex = -1;
	private int             curThirdMissionProgress;
	/// <summary>
	/// Per-goal counters filled during play by AddProgressTowardGoal and drained into slot progress
	/// by the Update methods, indexed by (int)GoalType.
	/// </summary>
	private int[]           goalProgress = new int[(int)GoalType.GoalTotal]; 

	/// <summary>
	/// Indexed by (int)GoalType, so the order must match the enum. The Get methods replace each '@'
	/// with the mission target, and bracketed markup passes through unchanged.
	/// </summary>
	private string[]		GoalDescriptions = new string[(int)GoalType.GoalTotal] {
		"Get all the way to the firehouse on level @. Jones once did it in her sleep.",
		"Charge through @ walls of fire. Kitties hate fire, and so does Jones.",
		"Jump over @ burning logs. This is better than stumbling over them.",
		"Charge @ bushes into bits. Kitties have an unnatural hatred of bushes.",
		"Touch the tops of @ burning logs. Jones digs scars, even on the feet.", 
		"Rescue @ kitties. Unrescued kitties shall be consumed by the eternal void.",
		"Rescue @ golden kitties. Golden kitties are a girl's best friend.",
		"Attract @ kitties with catnip. Don't eat it yourself, it's for kitties only.",
		"Get hit @ times while under a kitty's blessing. It hurts so good.",
		"Heal @ points of damage. Maybe it doesn't hurt so good.", 
		"Outrun the fire @ times. If you don't, the kitties will cry.",
		"Charge under @ logs. Jones gets down and dirty for kitties.",
		"Stumble over @ logs. What's a few stubbed toes for a happy meow?",
		"Get burned @ times. It'll toughen Jones up, put some hair on her lungs.",
		"Hit a wall @ times. Jones likes to listen to Floyd while she does it.",
		"Super jump @ times. Buy the upgrade, start a charge, then jump out of it.",
		"Air charge @ times. Buy the upgrade, then just charge in mid-air. Whee.",
		"Buy @ boost. Go to the shop, select [00FF00]SUPER BOOSTERS[-], and go hog wild."
	};


	/// <summary>
	/// Order matters in two ways. The Validate methods hand out the lowest-index unfinished entry,
	/// so this is the order players meet missions. Saved completion flags are matched by position,
	/// so inserting or reordering entries changes which missions a saved game counts as done.
	/// </summary>
	private MissionDef[] missionDefinitions = new MissionDef[]{

		// Tier 1:
		new MissionDef(GoalType.BeatLevel,					1,	"It Begins",				RewardType.GK_Gift,	1),
		new MissionDef(GoalType.JumpLog,					20,	"Hop To It",				RewardType.GK_Gift,	1),
		new MissionDef(GoalType.CollectKitties,				200,"Mini Meow",				RewardType.GK_Gift,	1),
		new MissionDef(GoalType.EscapeFire,					10,	"Must Go Faster",			RewardType.GK_Gift,	1),
		new MissionDef(GoalType.Stumble,					10,	"Woops",					RewardType.GK_Gift,	1),
		new MissionDef(GoalType.CollectGoldenKitties,		5,	"Golden Girl",				RewardType.GK_Gift,	1),
		new MissionDef(GoalType.BeatLevel,					2,	"The New Hope",				RewardType.GK_Gift,	1),
		new MissionDef(GoalType.TouchLog,					5,	"Tippy Toe",				RewardType.GK_Gift,	1),
		new MissionDef(GoalType.SmashFire,					20,	"Fire Fighting",			RewardType.GK_Gift,	1),
		new MissionDef(GoalType.SlideUnderLog,				15,	"Wheee",					RewardType.GK_Gift,	1),
		new MissionDef(GoalType.CollectKitties,				400,"More Meow",				RewardType.GK_Gift,	1),
		new MissionDef(GoalType.BuyBoost,					1,	"Helping Hand",				RewardType.GK_Gift,	1),

		// Tier 2:
		new MissionDef(GoalType.GetBurned,					10,	"Golden Brown",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.JumpLog,					30,	"Hopped Up",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.BeatLevel,					3,	"Kitty Hero",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.BreakBushes,				10,	"Into The Bush",			RewardType.GK_Gift,	1),
		new MissionDef(GoalType.CollectGoldenKitties,		15,	"Golden Retriever",			RewardType.GK_Gift,	2),
		new MissionDef(GoalType.Stumble,					30,	"Twinkle Toes",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.TouchLog,					10,	"Ballerina",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.EscapeFire,					20,	"Toasted Buns",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.SmashFire,					30,	"You're Fired",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.CollectKittiesViaMagnet,	60,	"Magnetic Personality",		RewardType.GK_Gift,	2),
		new MissionDef(GoalType.BeatLevel,					4,	"Rising Star",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.SlideUnderLog,				30,	"Woo hoo",					RewardType.GK_Gift,	2),
		new MissionDef(GoalType.BreakBushes,				20,	"Bushman",					RewardType.GK_Gift,	1),
		new MissionDef(GoalType.CollectGoldenKitties,		30,	"Goldie Fawn",				RewardType.GK_Gift,	1),
		new MissionDef(GoalType.Stumble,					50,	"Clutz",					RewardType.GK_Gift,	1),
		new MissionDef(GoalType.HitWall,					5,	"Pink",						RewardType.GK_Gift,	2),
		new MissionDef(GoalType.TouchLog,					15,	"Fire Dancer",				RewardType.GK_Gift,	1),
		new MissionDef(GoalType.CollectKittiesViaMagnet,	100,"Here, Kitty Kitty",		RewardType.GK_Gift,	2),
		new MissionDef(GoalType.GetBurned,					20,	"Lightly Toasted",			RewardType.GK_Gift,	2),
		new MissionDef(GoalType.SlideUnderLog,				40,	"Zoom",						RewardType.GK_Gift,	1),
		new MissionDef(GoalType.SmashFire,					40,	"Jones Hates Fire",			RewardType.GK_Gift,	1),
		new MissionDef(GoalType.EscapeFire,					30,	"Hot Butt",					RewardType.GK_Gift,	1),
		new MissionDef(GoalType.CollectKitties,				600,"Multi Meow",				RewardType.GK_Gift,	1),
		new MissionDef(GoalType.TakeDamageWhileInvuln,		4,	"Wonder Woman",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.HitWall,					10,	"Pancake",					RewardType.GK_Gift,	1),
		new MissionDef(GoalType.BreakBushes,				30,	"Bush Pilot",				RewardType.GK_Gift,	1),
		new MissionDef(GoalType.JumpLog,					40,	"Like A Bunny",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.TouchLog,					20,	"Burning Balance",			RewardType.GK_Gift,	1),
		new MissionDef(GoalType.SmashFire,					50,	"Kitties Hate Fire",		RewardType.GK_Gift,	1),
		new MissionDef(GoalType.CollectKitties,				1000,"Mega Meow",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.SlideUnderLog,				50,	"Swish",					RewardType.GK_Gift,	1),
		new MissionDef(GoalType.BeatLevel,					5,	"Movie Starlet",			RewardType.GK_Gift,	2),
		new MissionDef(GoalType.JumpLog,					50,	"The Air Up There",			RewardType.GK_Gift,	2),
		new MissionDef(GoalType.TakeDamageWhileInvuln,		8,	"Can't Touch This",			RewardType.GK_Gift,	2),
		new MissionDef(GoalType.CollectKittiesViaMagnet,	150,"Meow See Here",			RewardType.GK_Gift,	2),
		new MissionDef(GoalType.GetBurned,					30,	"Overcooked",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.HitWall,					15,	"Broken Noses",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.BreakBushes,				45,	"Burning Bush",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.CollectGoldenKitties,		50,	"Gold In The Hills",		RewardType.GK_Gift,	1),
		new MissionDef(GoalType.SlideUnderLog,				60,	"Yay",						RewardType.GK_Gift,	1),
		new MissionDef(GoalType.HealDamage,					4,	"First Aid",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.EscapeFire,					40,	"Chicks Dig Scars",			RewardType.GK_Gift,	1),
		new MissionDef(GoalType.JumpLog,					60,	"Bottom Made Out Of Spring",RewardType.GK_Gift,	3),
		new MissionDef(GoalType.CollectKittiesViaMagnet,	200,"Catnip Pusher",			RewardType.GK_Gift,	2),
		new MissionDef(GoalType.TouchLog,					30,	"Pirouette",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.GetBurned,					50,	"Burned",					RewardType.GK_Gift,	2),
		new MissionDef(GoalType.BreakBushes,				70,	"It Came From The Bush",	RewardType.GK_Gift,	2),
		new MissionDef(GoalType.HealDamage,					8,	"Amateur Surgeon",			RewardType.GK_Gift,	2),
		new MissionDef(GoalType.TakeDamageWhileInvuln,		16,	"Beyond Pain",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.BeatLevel,					6,	"International Hero",		RewardType.GK_Gift,	2),
		new MissionDef(GoalType.SmashFire,					60,	"Had It Coming",			RewardType.GK_Gift,	2),
		new MissionDef(GoalType.HitWall,					20,	"Glutton",					RewardType.GK_Gift,	2),
		new MissionDef(GoalType.Stumble,					70,	"Stumbalina",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.EscapeFire,					50,	"Safety Dance",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.CollectKitties,				2000,"Meow Mix",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.SuperJump,					3,	"It's A Bird",				RewardType.GK_Gift,	1),
		new MissionDef(GoalType.HealDamage,					16,	"Triage",					RewardType.GK_Gift,	2),
		new MissionDef(GoalType.BeatLevel,					7,	"The Big Cheese",			RewardType.GK_Gift,	2),
		new MissionDef(GoalType.CollectGoldenKitties,		75,	"Gold Fever",				RewardType.GK_Gift,	1),

		// Tier 3
		new MissionDef(GoalType.GetBurned,					75,	"Charred Biscuit",			RewardType.GK_Gift,	3),
		new MissionDef(GoalType.TouchLog,					50,	"Purfect Form",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.SlideUnderLog,				75,	"Swoosh",					RewardType.GK_Gift,	3),
		new MissionDef(GoalType.SmashFire,					75,	"Burninatrix",				RewardType.GK_Gift,	2),
		new MissionDef(GoalType.TakeDamageWhileInvuln,		25,	"Double Rainbow",			RewardType.GK_Gift,	3),
		new MissionDef(GoalType.BeatLevel,					8,	"Beloved Kitty Celebrity",	RewardType.GK_Gift,	3),
		new MissionDef(GoalType.EscapeFire,					80,	"Feel The Burn",			RewardType.GK_Gift,	2),
		new MissionDef(GoalType.CollectKittiesViaMagnet,	500,"Cat Drugs",				RewardType.GK_Gift,	3),
		new MissionDef(GoalType.Stumble,					90,	"Wipeout",					RewardType.GK_Gift,	2),
		new MissionDef(GoalType.HitWall,					30,	"Bulldog",					RewardType.GK_Gift,	2),
		new MissionDef(GoalType.CollectKitties,				4000,"Ultra Meow",				RewardType.GK_Gift,	3),
		new MissionDef(GoalType.BreakBushes,				100,"I Hate Bushes",			RewardType.GK_Gift,	3),
		new MissionDef(GoalType.BeatLevel,					9,	"Kitty Saving Super Hero",	RewardType.GK_Gift,	3),
		new MissionDef(GoalType.HealDamage,					25,	"Nurse Jones",				RewardType.GK_Gift,	3),
		new MissionDef(GoalType.CollectGoldenKitties,		100,"Gold Crazy",				RewardType.GK_Gift,	1),
		new MissionDef(GoalType.JumpLog,					100,"Hoppin' Mad",				RewardType.GK_Gift,	3),
		new MissionDef(GoalType.AirCharge,					3,	"No It's A Plane",		    RewardType.GK_Gift,	1),
		new MissionDef(GoalType.Stumble,					120,"Hidden Cameras",			RewardType.GK_Gift,	3),
		new MissionDef(GoalType.BeatLevel,					10,	"Patron Saint of Kitties",	RewardType.GK_Gift,	3),
		new MissionDef(GoalType.TakeDamageWhileInvuln,		50,	"Action Hero",				RewardType.GK_Gift,	3),
		new MissionDef(GoalType.TouchLog,					100,"Fire Marshal's Ballet",	RewardType.GK_Gift,	3),
		new MissionDef(GoalType.CollectKittiesViaMagnet,	1000,"God Of Kitties",			RewardType.GK_Gift,	3),
		new MissionDef(GoalType.HealDamage,					50,	"Dr Jones",					RewardType.GK_Gift,	3),
		new MissionDef(GoalType.SlideUnderLog,				100,"Skid Marks",				RewardType.GK_Gift,	3),
		new MissionDef(GoalType.HitWall,					50,	"Marathon Runner",			RewardType.GK_Gift,	3),
		new MissionDef(GoalType.SmashFire,					100,"Fire God",					RewardType.GK_Gift,	3),
		new MissionDef(GoalType.Stumble,					150,"World's Funniest Fire Fighter",RewardType.GK_Gift,	3),
		new MissionDef(GoalType.CollectKitties,				9000,"Patron Saint of Meow",	RewardType.GK_Gift,	3),
		new MissionDef(GoalType.GetBurned,					100,"Do The Hetfield",			RewardType.GK_Gift,	3),
		new MissionDef(GoalType.BreakBushes,				200,"The Bush Years",			RewardType.GK_Gift,	3),
		new MissionDef(GoalType.EscapeFire,					100,"You'll Want Ice Cream",	RewardType.GK_Gift,	3),
		new MissionDef(GoalType.JumpLog,					200,"Leap Of Faith",			RewardType.GK_Gift,	3),
		new MissionDef(GoalType.CollectGoldenKitties,		200,"Golden God",				RewardType.GK_Gift,	1)
	};

	/// <summary>
	/// Restores saved mission state, fills any empty slot, then writes everything back. It must run
	/// before the other methods, since they use missionCompletes and other code reaches this
	/// instance through Singleton.
	/// </summary>
	void Awake() {
		singleton = this;

		// A missing key leaves an empty string, so every mission loads as not complete.
		string missionCompleteStates = string.Empty;
		if (PlayerPrefs.HasKey("Mission Complete States")) {
			missionCompleteStates = PlayerPrefs.GetString("Mission Complete States");
		}

		// The array is sized from the table, not from the saved string. Flags past the end of a
		// shorter saved string default to false, and extra saved characters are ignored. Any
		// character other than '1' reads as not complete.
		missionCompletes = new bool[missionDefinitions.Length];
		for (int i = 0; i < missionCompletes.Length; ++i) {
			bool missionComplete = false;
			if ((i < missionCompleteStates.Length) && (missionCompleteStates[i] == '1')) {
				missionComplete = true;
			}
			missionCompletes[i] = missionComplete;
		}

		string goalProgressCharacters = string.Empty;
		if (PlayerPrefs.HasKey("Mission Goal Progress")) {
			goalProgressCharacters = PlayerPrefs.GetString("Mission Goal Progress");
		}
		// Splitting an empty string yields one empty element, which the check below turns into 0,
		// so a missing key gives all counters 0. Example: "0,3" sets goal 1 to 3 and leaves goals
		// 2 onward at 0. int.Parse throws on text that is not an integer.
		string[] goalProgressStrings = goalProgressCharacters.Split(',');

		for (int i = 0; i < goalProgress.Length; ++i) {
			int progress = 0;
			if ((i < goalProgressStrings.Length) && (goalProgressStrings[i] != string.Empty)) {
				progress = int.Parse(goalProgressStrings[i]);
			}
			goalProgress[i] = progress;	
		}

		// SaveMissionData deletes a slot's keys when the slot is empty, so a missing key keeps the
		// -1 default and the slot is refilled below.
		if (PlayerPrefs.HasKey("Cur First Mission Index")) {
			curFirstMissionIndex = PlayerPrefs.GetInt("Cur First Mission Index");
			curFirstMissionProgress = PlayerPrefs.GetInt("Cur First Mission Progress");
		}
		
		if (PlayerPrefs.HasKey("Cur Second Mission Index")) {
			curSecondMissionIndex = PlayerPrefs.GetInt("Cur Second Mission Index");
			curSecondMissionProgress = PlayerPrefs.GetInt("Cur Second Mission Progress");
		}

		if (PlayerPrefs.HasKey("Cur Third Mission Index")) {
			curThirdMissionIndex = PlayerPrefs.GetInt("Cur Third Mission Index");
			curThirdMissionProgress = PlayerPrefs.GetInt("Cur Third Mission Progress");
		}

		// These run in slot order, and each picks the lowest unfinished index not held by the
		// other slots, so empty slots get distinct missions. Example: with nothing saved, the
		// slots get indices 0, 1 and 2.
		ValidateFirstMission();
		ValidateSecondMission();
		ValidateThirdMission();

		SaveMissionData();	// make sure we initialize the player prefs if they don't exist yet
	}

	void Update() {
	}
	
	/// <summary>
	/// Writes all mission state to PlayerPrefs. It is called from Awake, PlayerDying and
	/// ResetPlayerProgress, and at the end of each Update call that finds a mission. Example
	/// encodings: completion flags true, false, true give "101", and goal counters 0, 3, 0 give
	/// "0,3,0" with no trailing comma.
	/// </summary>
	public void SaveMissionData() {
		// An empty slot deletes its keys instead of storing -1, and Awake relies on this to leave
		// the slot at its -1 default.
		if (curFirstMissionIndex >= 0) {
			PlayerPrefs.SetInt("Cur First Mission Index", curFirstMissionIndex);
			PlayerPrefs.SetInt("Cur First Mission Progress", curFirstMissionProgress);
		} else {
			PlayerPrefs.DeleteKey("Cur First Mission Index");
			PlayerPrefs.DeleteKey("Cur First Mission Progress");
		}

		if (curSecondMissionIndex >= 0) {
			PlayerPrefs.SetInt("Cur Second Mission Index", curSecondMissionIndex);
			PlayerPrefs.SetInt("Cur Second Mission Progress", curSecondMissionProgress);
		} else {
			PlayerPrefs.DeleteKey("Cur Second Mission Index");
			PlayerPrefs.DeleteKey("Cur Second Mission Progress");
		}

		if (curThirdMissionIndex >= 0) {
			PlayerPrefs.SetInt("Cur Third Mission Index", curThirdMissionIndex);
			PlayerPrefs.SetInt("Cur Third Mission Progress", curThirdMissionProgress);
		} else {
			PlayerPrefs.DeleteKey("Cur Third Mission Index");
			PlayerPrefs.DeleteKey("Cur Third Mission Progress");
		}

		string missionCompleteStates = string.Empty;
		for (int i = 0; i < missionCompletes.Length; ++i) {
			if (missionCompletes[i]) {
				missionCompleteStates += '1';
			} else {
				missionCompleteStates += '0';
			}
		}
		PlayerPrefs.SetString("Mission Complete States", missionCompleteStates);

		// Adding an int to a string appends its decimal text, giving one value per goal separated
		// by commas, which Awake reads back with Split(',').
		string goalProgressCharacters = string.Empty;
		for (int i = 0; i < goalProgress.Length; ++i) {
			goalProgressCharacters += goalProgress[i];
			if (i < goalProgress.Length - 1) {
				goalProgressCharacters += ',';
			}
		}
		PlayerPrefs.SetString("Mission Goal Progress", goalProgressCharacters);
	}

	// return whether or not the current mission is valid - if not, give a new one (returns whether or not we could)
	private bool ValidateFirstMission() {
		// An index of -1 means the slot is empty. The scan takes the first definition that is
		// neither complete nor held by the second or third slot. If none qualifies, the slot stays
		// -1 and the method returns false, which callers treat as no mission.
		if (-1 == curFirstMissionIndex) {
			for (int i = 0; i < missionCompletes.Length; ++i) {
				if (!missionCompletes[i] && i != curSecondMissionIndex && i != curThirdMissionIndex) {
					curFirstMissionIndex = i;
					curFirstMissionProgress = 0;
					return true;
				}
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns true only when this call completes the mission. It returns false both when the slot
	/// is still empty after validation and when the target is not yet met. It must run before
	/// UpdateSecondMission and UpdateThirdMission.
	/// </summary>
	public bool UpdateFirstMission() {
		if (!ValidateFirstMission()) {
			return false;
		}

		MissionDef mission = missionDefinitions[curFirstMissionIndex];
		// BeatLevel takes the counter as it is, so progress equals the latest counter value, while
		// every other goal adds the counter onto earlier progress. Example: JumpLog with target
		// 20, progress 15 and counter 7 gives 22, which completes it.
		if (mission.type == GoalType.BeatLevel) {
			curFirstMissionProgress = GetProgressTowardGoal(mission.type);
		} else {
			curFirstMissionProgress += GetProgressTowardGoal(mission.type);
		}
		// The counter is left in place if the second or third slot tracks the same goal, so the
		// later Update call can still read it. Otherwise it is zeroed so the same events are not
		// counted twice.
		if (!IsGoalOfMission(curSecondMissionIndex, mission.type) && !IsGoalOfMission(curThirdMissionIndex, mission.type)) {
			ClearProgressForGoal(mission.type);
		}

		// The flag is set before ValidateFirstMission runs, so the scan skips this mission. The
		// base reward amount is passed, and GiveRewardForMission applies the multiplier.
		if (curFirstMissionProgress >= mission.target) {
			missionCompletes[curFirstMissionIndex] = true;

			GiveRewardForMission(mission.rewardType, mission.rewardAmount);

			// Clearing the index lets ValidateFirstMission fill the slot with the next unfinished
			// definition, with progress starting at 0. If none is left, the slot stays empty.
			curFirstMissionIndex = -1;

			ValidateFirstMission();

			SaveMissionData();
			return true;
		}

		SaveMissionData();
		return false;
	}

	/// <summary>
	/// Fills display data for the first slot, assigning a mission first if the slot is empty. When
	/// no mission is left, it returns false with placeholder text, progress and target both 1, and
	/// no reward. The reward shown is multiplied the same way GiveRewardForMission multiplies it
	/// when paid.
	/// </summary>
	public bool GetFirstMission(out string missionName, out string missionDesc, out int missionProgress, out int missionTarget, out RewardType missionRewardType, out int missionRewardAmount) {
		if (!ValidateFirstMission()) {
			missionName = "You Are Awesome";
			missionDesc = "There are no additional missions. Check back later for more.";
			missionProgress = 1;
			missionTarget = 1;
			missionRewardType = RewardType.None;
			missionRewardAmount = 0;
			return false;
		}
		MissionDef mission = missionDefinitions[curFirstMissionIndex];
		missionName = mission.name;
		missionDesc = GoalDescriptions[(int)mission.type];
		missionProgress = curFirstMissionProgress;
		missionTarget = mission.target;
		missionRewardType = mission.rewardType;
		missionRewardAmount = mission.rewardAmount;
		// The amount is tripled with the kitty doubler, otherwise doubled when not the free
		// version, otherwise left at the base value. Example: a base of 2 shows as 6 with the
		// doubler, 4 in the paid version and 2 in the free version.
		if ((missionRewardType == RewardType.K_Gift) || (missionRewardType == RewardType.GK_Gift)) {
			if (GameStateManager.Singleton.HasKittyDoubler) {
				missionRewardAmount *= 3;
			} else if (!AdMobManager.IsFreeVersion) {
				missionRewardAmount *= 2;
			}
		}

		// Fill in the actual goal target.
		string[] descStrings = missionDesc.Split('@');
		// Splitting on '@' gives one more piece than there are '@' characters, and the target is
		// placed between each pair of pieces. Text with no '@' is left unchanged. Example: "Jump
		// over @ burning logs." with target 20 gives "Jump over 20 burning logs."
		if (descStrings.Length > 1) {
			missionDesc = descStrings[0]+missionTarget+descStrings[1];
			for (int descStringIndex = 2; descStringIndex < descStrings.Length; ++descStringIndex) {
				missionDesc += missionTarget+descStrings[descStringIndex];
			}
		}

		return true;
	}

	/// <summary>
	/// Returns the raw stored progress without the validation that GetFirstMission performs.
	/// </summary>
	public int GetFirstMissionProgress() {
		return curFirstMissionProgress;
	}

	// return whether or not the current mission is valid - if not, give a new one (returns whether or not we could)
	private bool ValidateSecondMission() {
		// Same rule as ValidateFirstMission, but it excludes the indices held by the first and
		// third slots.
		if (-1 == curSecondMissionIndex) {
			for (int i = 0; i < missionCompletes.Length; ++i) {
				if (!missionCompletes[i] && i != curFirstMissionIndex && i != curThirdMissionIndex) {
					curSecondMissionIndex = i;
					curSecondMissionProgress = 0;
					return true;
				}
			}
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Same flow as UpdateFirstMission. Before clearing the counter it checks only the third slot,
	/// because the first slot has already read the counter when the calls run in order. It must run
	/// between the first and third updates.
	/// </summary>
	public bool UpdateSecondMission() {
		if (!ValidateSecondMission()) {
			return false;
		}
		
		MissionDef mission = missionDefinitions[curSecondMissionIndex];
		if (mission.type == GoalType.BeatLevel) {
			curSecondMissionProgress = GetProgressTowardGoal(mission.type);
		} else {
			curSecondMissionProgress += GetProgressTowardGoal(mission.type);
		}
		if (!IsGoalOfMission(curThirdMissionIndex, mission.type)) {
			ClearProgressForGoal(mission.type);
		}
		
		if (curSecondMissionProgress >= mission.target) {
			missionCompletes[curSecondMissionIndex] = true;

			GiveRewardForMission(mission.rewardType, mission.rewardAmount);

			curSecondMissionIndex = -1;
			
			ValidateSecondMission();
			
			SaveMissionData();
			return true;
		}
		
		SaveMissionData();
		return false;
	}
	
	/// <summary>
	/// Same as GetFirstMission for the second slot, with its own placeholder text when no mission
	/// is left.
	/// </summary>
	public bool GetSecondMission(out string missionName, out string missionDesc, out int missionProgress, out int missionTarget, out RewardType missionRewardType, out int missionRewardAmount) {
		if (!ValidateSecondMission()) {
			missionName = "You Are Super Cool";
			missionDesc = "There are no more missions to show you right now. You're awesome.";
			missionTarget = 1;
			missionProgress = 1;
			missionRewardType = RewardType.None;
			missionRewardAmount = 0;
			return false;
		}
		MissionDef mission = missionDefinitions[curSecondMissionIndex];
		missionName = mission.name;
		missionDesc = GoalDescriptions[(int)mission.type];
		missionProgress = curSecondMissionProgress;
		missionTarget = mission.target;
		missionRewardType = mission.rewardType;
		missionRewardAmount = mission.rewardAmount;
		if ((missionRewardType == RewardType.K_Gift) || (missionRewardType == RewardType.GK_Gift)) {
			if (GameStateManager.Singleton.HasKittyDoubler) {
				missionRewardAmount *= 3;
			} else if (!AdMobManager.IsFreeVersion) {
				missionRewardAmount *= 2;
			}
		}

		// Fill in the actual goal target.
		string[] descStrings = missionDesc.Split('@');
		if (descStrings.Length > 1) {
			missionDesc = descStrings[0]+missionTarget+descStrings[1];
			for (int descStringIndex = 2; descStringIndex < descStrings.Length; ++descStringIndex) {
				missionDesc += missionTarget+descStrings[descStringIndex];
			}
		}

		return true;
	}
	
	public int GetSecondMissionProgress() {
		return curSecondMissionProgress;
	}

	// return whether or not the current mission is valid - if not, give a new one (returns whether or not we could)
	private bool ValidateThirdMission() {
		// Same rule as ValidateFirstMission, but it excludes the indices held by the first and
		// second slots.
		if (-1 == curThirdMissionIndex) {
			for (int i = 0; i < missionCompletes.Length; ++i) {
				if (!missionCompletes[i] && i != curFirstMissionIndex && i != curSecondMissionIndex) {
					curThirdMissionIndex = i;
					curThirdMissionProgress = 0;
					return true;
				}
			}
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Same flow as UpdateFirstMission for the last slot, and it must run after the other two
	/// updates.
	/// </summary>
	public bool UpdateThirdMission() {
		if (!ValidateThirdMission()) {
			return false;
		}
		
		MissionDef mission = missionDefinitions[curThirdMissionIndex];
		if (mission.type == GoalType.BeatLevel) {
			curThirdMissionProgress = GetProgressTowardGoal(mission.type);
		} else {
			curThirdMissionProgress += GetProgressTowardGoal(mission.type);
		}
		// Always cleared, since no slot reads the counter after this one.
		ClearProgressForGoal(mission.type);
		
		if (curThirdMissionProgress >= mission.target) {
			missionCompletes[curThirdMissionIndex] = true;

			GiveRewardForMission(mission.rewardType, mission.rewardAmount);

			curThirdMissionIndex = -1;
			
			ValidateThirdMission();
			
			SaveMissionData();
			return true;
		}
		
		SaveMissionData();
		return false;
	}

	/// <summary>
	/// Same as GetFirstMission for the third slot, with its own placeholder text.
	/// </summary>
	public bool GetThirdMission(out string missionName, out string missionDesc, out int missionProgress, out int missionTarget, out RewardType missionRewardType, out int missionRewardAmount) {
		if (!ValidateThirdMission()) {
			missionName = "You Are Neato Keen";
			missionDesc = "There are no more available missions. Check back later for more.";
			missionTarget = 1;
			missionProgress = 1;
			missionRewardType = RewardType.None;
			missionRewardAmount = 0;
			return false;
		}
		MissionDef mission = missionDefinitions[curThirdMissionIndex];
		missionName = mission.name;
		missionDesc = GoalDescriptions[(int)mission.type];
		missionProgress = curThirdMissionProgress;
		missionTarget = mission.target;
		missionRewardType = mission.rewardType;
		missionRewardAmount = mission.rewardAmount;
		if ((missionRewardType == RewardType.K_Gift) || (missionRewardType == RewardType.GK_Gift)) {
			if (GameStateManager.Singleton.HasKittyDoubler) {
				missionRewardAmount *= 3;
			} else if (!AdMobManager.IsFreeVersion) {
				missionRewardAmount *= 2;
			}
		}

		// Fill in the actual goal target.
		string[] descStrings = missionDesc.Split('@');
		if (descStrings.Length > 1) {
			missionDesc = descStrings[0]+missionTarget+descStrings[1];
			for (int descStringIndex = 2; descStringIndex < descStrings.Length; ++descStringIndex) {
				missionDesc += missionTarget+descStrings[descStringIndex];
			}
		}

		return true;
	}
	
	public int GetThirdMissionProgress() {
		return curThirdMissionProgress;
	}

	/// <summary>
	/// Adds to the goal counter only. Slot progress changes when the Update methods run, and
	/// counters reach PlayerPrefs only through SaveMissionData. The goal must be below GoalTotal,
	/// since it indexes the array directly.
	/// </summary>
	public void AddProgressTowardGoal(GoalType goal, int progress) {
		goalProgress[(int)goal] += progress;
	}

	public int GetProgressTowardGoal(GoalType goal) {
		return goalProgress[(int)goal];
	}

	/// <summary>
	/// Returns false for an empty slot (-1), so the table is never indexed with -1.
	/// </summary>
	private bool IsGoalOfMission(int missionIndex, GoalType goal) {
		return missionIndex >= 0 && missionDefinitions[missionIndex].type == goal;
	}

	/// <summary>
	/// Zeros one counter, which is written out on the next SaveMissionData.
	/// </summary>
	public void ClearProgressForGoal(GoalType goal) {
		goalProgress[(int)goal] = 0;
	}

	/// <summary>
	/// Zeros every goal counter without touching slot progress or completion flags, and does not
	/// save.
	/// </summary>
	public void ClearAllGoalProgress() {
		for (int i = 0; i < goalProgress.Length; ++i) {
			goalProgress[i] = 0;
		}
	}

	/// <summary>
	/// Pays the base amount times 3 with the kitty doubler, times 2 when not the free version, or
	/// unchanged otherwise, into regular or golden kitty credits. None pays nothing. Example:
	/// GK_Gift 3 in the paid version without the doubler adds 6 golden kitty credits.
	/// </summary>
	public void GiveRewardForMission(RewardType rewardType, int rewardAmount) {
		if (rewardType == RewardType.K_Gift) {
			if (GameStateManager.Singleton.HasKittyDoubler) {
				rewardAmount *= 3;
			} else if (!AdMobManager.IsFreeVersion) {
				rewardAmount *= 2;
			}
			ScoreManager.Singleton.AddEarnedKittyCredits(rewardAmount);
		} else if (rewardType == RewardType.GK_Gift) {
			if (GameStateManager.Singleton.HasKittyDoubler) {
				rewardAmount *= 3;
			} else if (!AdMobManager.IsFreeVersion) {
				rewardAmount *= 2;
			}
			ScoreManager.Singleton.AddEarnedGoldenKittyCredits(rewardAmount);
		}
	}

	/// <summary>
	/// Only saves, so the counters and slot progress reached during the run are written out.
	/// </summary>
	public void PlayerDying() {
		SaveMissionData();
	}

	/// <summary>
	/// Empties all three slots and clears every completion flag, then saves, leaving the goal
	/// counters unchanged. The next Validate call refills each slot, starting again from index 0.
	/// </summary>
	public void ResetPlayerProgress() {
		curFirstMissionIndex = -1;
		curFirstMissionProgress = 0;
		curSecondMissionIndex = -1;
		curSecondMissionProgress = 0;
		curThirdMissionIndex = -1;
		curThirdMissionProgress = 0;
		for (int i = 0; i < missionCompletes.Length; ++i) {
			missionCompletes[i] = false;
		}

		SaveMissionData();
	}
}
