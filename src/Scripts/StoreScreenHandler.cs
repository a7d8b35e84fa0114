using UnityEngine;
using System.Collections.Generic;

public class StoreScreenHandler : MonoBehaviour 
{
	public FirehouseMainRoomRegion		mainRoomRegionReference;
	
	public UIPanel						storeScreenPanelReference;
	public UILabel						storeScreenConsoleLabelReference;
	public UILabel						storeGKLabelReference;
	public UILabel						storeKLabelInstance;
	public UIButtonDelayedMessage		storeCurrencyButtonReference;
	public GameObject					storeKittyReference;
	
	public GameObject					UIStore2x6GreenButtonPrefab;
	public GameObject					UIStore2x6GoldButtonPrefab;
	public GameObject					UIStore4x6GreenButtonPrefab;
	public GameObject					UIStoreBackButtonPrefab;
	public GameObject					UIStoreLeftButtonPrefab;
	public GameObject					UIStoreRightButtonPrefab;
	public GameObject					UIStoreBuyWindowPrefab;
	
	const float			UISpacing2x6ButtonHoriz					= 1496f;
    const float			UISpacing2x6ButtonVert					= 1296f;
	
	const float			UISpacing4x6ButtonHoriz					= 1496f;
	const float			UISpacing4x6ButtonVert					= 648f;
	
	const float 		UIInterButtonCreationDelay 				= .07f;
	const float 		UIInterButtonDestructionDelay 			= .07f;
	
	static Vector3		UISpacing2x6TopLeftPosition = new Vector3( 768f, -678f, 0f);
	static Vector3		UISpacing4x6TopLeftPosition = new Vector3( 768f, -354f, 0f);
	
	static Vector3 		UISpacingBuyWindowPosition = new Vector3( 2263f, -1325, 0f );
	
	static Vector3 		UIBackButtonPosition = new Vector3( 968f, -2772f, 0f );
	static Vector3 		UILeftButtonPosition = new Vector3( 1902f, -2772f, 0f );
	static Vector3 		UIRightButtonPosition = new Vector3( 2626f, -2772f, 0f );
	
	
	public static string GKFontHeader 	= "[FFE255]";
	public static string GKSymbol 		= "[FFE255]GK[-]";
	public static string kSymbol 		= "[FFFFFF]k[-]";
	
	
	
							int							storeGKToKValue							{ get { return 100; }}
	
	string storeTakeMoreDamageAbilityName = 			"FIRE\nPROOFING";
	string storeTakeMoreDamageAbilityDesc =          	string.Concat( "Jones can take more hits before falling." );
	
	string storeTakeMoreDamageAbilityRank1Desc =		string.Concat( "Jones can survive a total of 3 hits before falling.");
	int storeTakeMoreDamageAbilityRank1Cost =			20;
	StoreItemCurrencyType storeTakeMoreDamageAbilityRank1CostType =		StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeTakeMoreDamageAbilityRank2Desc =		string.Concat( "Jones can survive a total of 4 hits before falling.");
	int storeTakeMoreDamageAbilityRank2Cost =			75;
	StoreItemCurrencyType storeTakeMoreDamageAbilityRank2CostType =		StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeTakeMoreDamageAbilityRank3Desc =		string.Concat( "Jones can survive a total of 6 hits before falling."); 
	int storeTakeMoreDamageAbilityRank3Cost =			500;
	StoreItemCurrencyType storeTakeMoreDamageAbilityRank3CostType =		StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeChargeJumpAbilityName = 				"CHARGE\nJUMP";
	string storeChargeJumpAbilityDesc =              	string.Concat( "Jones gains the ability to jump while charging." );
	
	string storeChargeJumpAbilityRank1Desc =			string.Concat( "Jones can jump while in the middle of a charge.");
	int storeChargeJumpAbilityRank1Cost =				1000;
	StoreItemCurrencyType storeChargeJumpAbilityRank1CostType =			StoreItemCurrencyType.KittyCredits;
	
	string storeChargeJumpAbilityRank2Desc = 			string.Concat( "Jumping in the middle of a charge causes a super-jump." );
	int storeChargeJumpAbilityRank2Cost =				50;
	StoreItemCurrencyType storeChargeJumpAbilityRank2CostType =			StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeRegenerationAbilityName = 				"OUTRUN\nTHE FIRE";
	string storeRegenerationAbilityDesc =           	string.Concat( "Jones can outrun the fire, if it catches up." );
	
	string storeRegenerationAbilityRank1Desc =			string.Concat( "Jones outruns the fire, if she avoids falling long enough.");
	int storeRegenerationAbilityRank1Cost =				150;
	StoreItemCurrencyType storeRegenerationAbilityRank1CostType =			StoreItemCurrencyType.KittyCredits;
	
	string storeRegenerationAbilityRank2Desc = 			string.Concat( "Jones outruns the fire more quickly.");
	int storeRegenerationAbilityRank2Cost =				75;
	StoreItemCurrencyType storeRegenerationAbilityRank2CostType =			StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeRegenerationAbilityRank3Desc = 			string.Concat( "Jones outruns the fire much more quickly.");
	int storeRegenerationAbilityRank3Cost =				750;
	StoreItemCurrencyType storeRegenerationAbilityRank3CostType =			StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeAirChargeAbilityName = 					"MID-AIR\nCHARGE";
	string storeAirChargeAbilityDesc =              	string.Concat( "Jones gains the ability to charge in mid-air." );
	
	string storeAirChargeAbilityRank1Desc =				string.Concat( "Jones can charge while in mid-air.");
	int storeAirChargeAbilityRank1Cost =				1000;
	StoreItemCurrencyType storeAirChargeAbilityRank1CostType =			StoreItemCurrencyType.KittyCredits;
	
	string storeAirChargeAbilityRank2Desc = 			string.Concat( "Jones can air-charge multiple times in a single jump.");
	int storeAirChargeAbilityRank2Cost =				50;
	StoreItemCurrencyType storeAirChargeAbilityRank2CostType =			StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeKittyMagnetPickupName = 				"CATNIP";
	string storeKittyMagnetPickupDesc =              	string.Concat( "When picked up, Jones attracts any nearby kitties." );
	
	string storeKittyMagnetPickupRank1Desc =			string.Concat( "Catnip will occasionally appear in all levels.");
	int storeKittyMagnetPickupRank1Cost =				20;
	StoreItemCurrencyType storeKittyMagnetPickupRank1CostType =			StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeKittyMagnetPickupRank2Desc =			string.Concat( "Catnip is much more likely to appear.");
	int storeKittyMagnetPickupRank2Cost =				55;
	StoreItemCurrencyType storeKittyMagnetPickupRank2CostType =			StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeKittyMagnetPickupRank3Desc =			string.Concat( "Catnip lasts twice as long.");
	int storeKittyMagnetPickupRank3Cost =				500;
	StoreItemCurrencyType storeKittyMagnetPickupRank3CostType =			StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeHealthPickupName = 						"FIRST AID\nKIT";
	string storeHealthPickupDesc =                     	string.Concat( "When picked up, Jones instantly regains 2 hits." );
	
	string storeHealthPickupRank1Desc =					string.Concat( "First-aid will occasionally appear in all levels.");
	int storeHealthPickupRank1Cost =					20;
	StoreItemCurrencyType storeHealthPickupRank1CostType =				StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeHealthPickupRank2Desc =					string.Concat( "First-aid kits are much more likely to appear.");
	int storeHealthPickupRank2Cost =					75;
	StoreItemCurrencyType storeHealthPickupRank2CostType =				StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeHealthPickupRank3Desc =					string.Concat( "First-aid kits heal 4 hits instead of 2.");
	int storeHealthPickupRank3Cost =					500;
	StoreItemCurrencyType storeHealthPickupRank3CostType =				StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeInvulnPickupName = 						"KITTY'S\nBLESSING";
	string storeInvulnPickupDesc =                     	string.Concat( "When picked up, Jones ignores all damage for a period of time." );
	
	string storeInvulnPickupRank1Desc =					string.Concat( "Kitty's Blessing will occasionally appear in all levels.");
	int storeInvulnPickupRank1Cost =					30;
	StoreItemCurrencyType storeInvulnPickupRank1CostType=				StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeInvulnPickupRank2Desc =					string.Concat( "Kitty's Blessing is much more likely to appear.");
	int storeInvulnPickupRank2Cost =					100;
	StoreItemCurrencyType storeInvulnPickupRank2CostType =				StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeInvulnPickupRank3Desc =					string.Concat( "Kitty's Blessing lasts twice as long.");
	int storeInvulnPickupRank3Cost =					750;
	StoreItemCurrencyType storeInvulnPickupRank3CostType =				StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeExtraHealthBoostName = 					"INSTANT\nHEALTH";
	string storeExtraHealthBoostDesc =                 	string.Concat( "Jones starts the next level able to take extra hits." );
	
	string storeExtraHealthBoostRank1Desc =				string.Concat( "Jones starts the next level with 1 extra hit.");
	int storeExtraHealthBoostRank1Cost =				200;
	StoreItemCurrencyType storeExtraHealthBoostRank1CostType =			StoreItemCurrencyType.KittyCredits;
	
	string storeExtraHealthBoostRank2Desc =				string.Concat( "Jones starts the next level with an extra 2 hits.");
	int storeExtraHealthBoostRank2Cost =				5;
	StoreItemCurrencyType storeExtraHealthBoostRank2CostType =			StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeExtraHealthBoostRank3Desc =				string.Concat( "Jones starts the next level with an extra 4 hits.");
	int storeExtraHealthBoostRank3Cost =				20;
	StoreItemCurrencyType storeExtraHealthBoostRank3CostType =			StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeKittyMagnetBoostName = 					"INSTANT\nCATNIP";
	string storeKittyMagnetBoostDesc =                 	string.Concat( "Jones starts the next level attractive to kitties." );
	
	string storeKittyMagnetBoostRank1Desc =				string.Concat( "Jones attracts kitties for a short while.");
	int storeKittyMagnetBoostRank1Cost =				200;
	StoreItemCurrencyType storeKittyMagnetBoostRank1CostType =			StoreItemCurrencyType.KittyCredits;
	
	string storeKittyMagnetBoostRank2Desc =				string.Concat( "Jones attracts kitties for twice as long.");
	int storeKittyMagnetBoostRank2Cost =				5;
	StoreItemCurrencyType storeKittyMagnetBoostRank2CostType =			StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeKittyMagnetBoostRank3Desc =				string.Concat( "Jones attracts kitties for the entire next level.");
	int storeKittyMagnetBoostRank3Cost =				20;
	StoreItemCurrencyType storeKittyMagnetBoostRank3CostType =			StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeInvulnBoostName = 						"INSTANT\nBLESSING";
	string storeInvulnBoostDesc =                 		string.Concat( "Jones starts the next level with Kitty's Blessing active." );
	
	string storeInvulnBoostRank1Desc =					string.Concat( "Jones ignores all damage for a short while.");
	int storeInvulnBoostRank1Cost =						300;
	StoreItemCurrencyType storeInvulnBoostRank1CostType =				StoreItemCurrencyType.KittyCredits;
	
	string storeInvulnBoostRank2Desc =					string.Concat( "Jones ignores all damage for twice as long.");
	int storeInvulnBoostRank2Cost =						25;
	StoreItemCurrencyType storeInvulnBoostRank2CostType =				StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeInvulnBoostRank3Desc =					string.Concat( "Jones ignores all damage for the entire next level.");
	int storeInvulnBoostRank3Cost =						50;
	StoreItemCurrencyType storeInvulnBoostRank3CostType =				StoreItemCurrencyType.GoldenKittyCredits;
	
	string storeHazardLevelBoostName = 					"INCREASE\nHAZARD\nLEVEL";
	string storeHazardLevelBoostDesc =                 	string.Concat( "Instantly increases the hazard level." );
	
	string storeHazardLevelBoostRank1Desc =				string.Concat( "Instantly increases the current hazard level by 1.");
	int storeHazardLevelBoostRank1Cost =				500;
	StoreItemCurrencyType storeHazardLevelBoostRank1CostType =			StoreItemCurrencyType.KittyCredits;
	
	
	
	
	string storeConvertGKToKName = 							"CONVERT\n" + GKSymbol + " -> " + kSymbol;
	string storeConvertGKToKDesc =                 			"Instant converts " + GKSymbol + " to " + kSymbol;
	
	int storeConvertGKToKRank1Cost =							1;
	StoreItemCurrencyType storeConvertGKToKRank1CostType =		StoreItemCurrencyType.GoldenKittyCredits;
	
	
	string 		storeConvertGKToKRank1Desc					{ get { return string.Concat( "Pay ", GKSymbol, " to instantly receive ", storeGKToKValue, kSymbol ); }}
	
	
	
	
	
	
	
	
	string 		storeSmallGKBagDesc 						{ get { return string.Concat( "Instantly gives you ", GKFontHeader, IAPManager.StoreSmallGKBagSize, "[-]", GKSymbol ); }}
	
	string 		storeSmallGKBagRank1Desc 					{ get { return string.Concat( "Gives you ", GKFontHeader, IAPManager.StoreSmallGKBagSize, "[-]", GKSymbol, ". Enough to buy a fun thing or two." ); }}
	int storeSmallGKBagRank1Cost =								0;
	StoreItemCurrencyType storeSmallGKBagRank1CostType =		StoreItemCurrencyType.RealMoney;
	
	
	
	
	
	string 		storeMediumGKBagDesc						{ get { return string.Concat( "Instantly gives you ", GKFontHeader, IAPManager.StoreMediumGKBagSize, "[-]", GKSymbol ); }}
	string 		storeMediumGKBagRank1Desc					{ get { return string.Concat( "Gives you ", GKFontHeader, IAPManager.StoreMediumGKBagSize, "[-]", GKSymbol, ". Enough to buy a ton of fun things." ); }}
	int storeMediumGKBagRank1Cost =								0;
	StoreItemCurrencyType storeMediumGKBagRank1CostType =		StoreItemCurrencyType.RealMoney;
	
	
	
	
	
	string 		storeLargeGKBagDesc 						{ get { return string.Concat( "Instantly gives you ", GKFontHeader, IAPManager.StoreLargeGKBagSize, "[-]", GKSymbol ); }}
	string 		storeLargeGKBagRank1Desc 					{ get { return string.Concat( "Gives you ", GKFontHeader, IAPManager.StoreLargeGKBagSize, "[-]", GKSymbol, ". That's enough to buy almost everything in the store." ); }}
	int storeLargeGKBagRank1Cost =								0;
	StoreItemCurrencyType storeLargeGKBagRank1CostType =		StoreItemCurrencyType.RealMoney;
	
	
	
	
	string storeKittyDoublerName = "KITTY\nDOUBLER";
	string storeKittyDoublerDesc = "Doubles the reward for every rescued kitty.";
	string storeKittyDoublerRank1Desc = "From now on, every kitty rescued gives double the usual k or GK.";
	int storeKittyDoublerRank1Cost = 0;
	StoreItemCurrencyType storeKittyDoublerRank1CostType = StoreItemCurrencyType.RealMoney;
	
	
	
	
	string storeNineLivesName = "NINE\nLIVES";
	string storeNineLivesDesc = "Start with 9 lives instead of 3.";
	string storeNineLivesRank1Desc = "From now on, Jones starts every run with 9 lives instead of 3.";
	int storeNineLivesRank1Cost = 0;
	StoreItemCurrencyType storeNineLivesRank1CostType = StoreItemCurrencyType.RealMoney;
	
	
	
	
	string storePremiumVersionName = "PREMIUM\nVERSION";
	string storePremiumVersionDesc = "Buy Jones On Fire Premium.";
	string storePremiumVersionRank1Desc = "Removes all ads, and doubles the K/" + GKFontHeader + "GK[-] earned per kitty.";
	int storePremiumVersionRank1Cost = 0;
	StoreItemCurrencyType storePremiumVersionRank1CostType = StoreItemCurrencyType.RealMoney;
	
	
	
	
				LinkedList<GameObject>		spawnedMainElements						= new LinkedList<GameObject>();
				GameObject					spawnedBackButton						= null;
				GameObject					spawnedLeftButton						= null;
				GameObject					spawnedRightButton						= null;
	
	
	
	
	public enum					StoreItemCode
	{
		TakeMoreDamageAbility,
		ChargeJumpAbility,
		RegenerationAbility,
		AirChargeAbility,
		KittyMagnetPickup,
		HealthPickup,
		InvulnPickup,
		ExtraHealthBoost,
		KittyMagnetBoost,
		InvulnBoost,
		HazardLevelBoost,
		ConvertGKToK,
		SmallGKBag,
		MediumGKBag,
		LargeGKBag,
		KittyDoubler,
		NineLives,
		PremiumVersion,
	}
	
	enum						StoreItemCurrencyType
	{
		KittyCredits,
		GoldenKittyCredits,
		RealMoney,
	}
	
	public enum StoreScreenSequence
	{
		Invalid = 0,
		Idle,
		DestroyMainElements,
		DestroyMainAndNavigationElements,
		ShowCategoryButtons,
		ShowAbilitiesPage,
		ShowPickupsPage,
		ShowBoostsPage,
		ShowDressUpPage,
		ShowRewardsPage,
		ShowMoreKittiesPage,
		ShowBuyPage,
		ShowIAPBuyPage,
		ShowIAPInProgressPage,
		ShowIAPFinishedPage,
	}
		
	public StoreScreenSequence					CurSequence					{ get { return curSequence; }}
	
				StoreScreenSequence				curSequence					= StoreScreenSequence.Invalid;
				float							delayForCurrentSequence		= 0f;
				int								curSequenceState			= 0;
				float							curSequenceTimer			= 0f;
	
				bool							showCategoryButtons			= false;
				bool 							showAbilitiesPage 			= false;
				bool 							showPickupsPage 			= false;
				bool 							showBoostsPage 				= false;
				bool 							showDressUpPage 			= false;
				bool 							showRewardsPage 			= false;
				bool 							showMoreKittiesPage 		= false;
				bool 							showBuyPage 				= false;
				StoreItemCode	buyPageCode								= StoreItemCode.TakeMoreDamageAbility;
				string							buyPageName					= string.Empty;
				string							buyPageDesc					= string.Empty;
				string							buyPageRankDesc				= string.Empty;
				int								buyPageCost					= 0;
				StoreItemCurrencyType			buyPageCostType				= StoreItemCurrencyType.GoldenKittyCredits;
				int								buyPageDiscount				= 0;
				bool							showIAPBuyPage				= false;
				bool							showIAPInProgressPage		= false;
				bool							showIAPFinishedPage			= false;
	
	
//------------------------------ MONOBEHAVIOUR INTERFACE ------------------------------//


	void Awake()
	{
		UIButtonDelayedMessage buttonRef = storeCurrencyButtonReference.GetComponent<UIButtonDelayedMessage>();
		buttonRef.target = gameObject;
		buttonRef.functionName = "ShowMoreKittiesPage";
	}
	
	void Update()
	{
		UpdateStoreScreenSequences();
		if( curSequence != StoreScreenSequence.DestroyMainElements && curSequence != StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			if( showCategoryButtons )
			{
				SetStoreScreenSequence( StoreScreenSequence.ShowCategoryButtons, 0f );
			}
			else if( showAbilitiesPage )
			{
				SetStoreScreenSequence( StoreScreenSequence.ShowAbilitiesPage, 0f );
			}
			else if( showPickupsPage )
			{
				SetStoreScreenSequence( StoreScreenSequence.ShowPickupsPage, 0f );
			}
			else if( showBoostsPage )
			{
				SetStoreScreenSequence( StoreScreenSequence.ShowBoostsPage, 0f );
			}
			else if( showDressUpPage )
			{
				SetStoreScreenSequence( StoreScreenSequence.ShowDressUpPage, 0f );
			}
			else if( showRewardsPage )
			{
				SetStoreScreenSequence( StoreScreenSequence.ShowRewardsPage, 0f );
			}
			else if( showMoreKittiesPage )
			{
				SetStoreScreenSequence( StoreScreenSequence.ShowMoreKittiesPage, 0f );
			}
			else if( showBuyPage )
			{
				SetStoreScreenSequence( StoreScreenSequence.ShowBuyPage, 0f );
			}
			else if( showIAPBuyPage )
			{
				SetStoreScreenSequence( StoreScreenSequence.ShowIAPBuyPage, 0f );
			}
			else if( showIAPInProgressPage )
			{
				SetStoreScreenSequence( StoreScreenSequence.ShowIAPInProgressPage, 0f );
			}
			else if( showIAPFinishedPage )
			{
				SetStoreScreenSequence( StoreScreenSequence.ShowIAPFinishedPage, 0f );
			}
			
			showCategoryButtons = false;
			showAbilitiesPage = false;
			showPickupsPage = false;
			showBoostsPage = false;
			showDressUpPage = false;
			showRewardsPage = false;
			showMoreKittiesPage = false;
			showBuyPage = false;
			showIAPBuyPage = false;
			showIAPInProgressPage = false;
			showIAPFinishedPage = false;
		}
		
		if( BackButtonExists() && Input.GetButtonDown("Menu") )
		{
			BackButtonPressed();
		}
	}
	
	public void OnSpawned()
	{
		RemoveBackButton();
		RemoveLeftButton();
		RemoveRightButton();
	}
	
	public void OnDespawned()
	{
		RemoveBackButton();
		RemoveLeftButton();
		RemoveRightButton();
		
		while( spawnedMainElements.Count > 0 )
		{
			#if UNITY_FLASH
			UnityExtensions.Destroy( spawnedMainElements.First.Value );
			#else
			Destroy( spawnedMainElements.First.Value );
			#endif
			spawnedMainElements.RemoveFirst();
		}
	}
	
//------------------------------ PUBLIC INTERFACE ------------------------------//
	
	void SetStoreScreenSequence( StoreScreenSequence newSequence, float delay = 0f )
	{
		#if STORE_SCREEN_SEQUENCE_SPAMMING_DEBUG
		Debug.Log( curSequence + " " + curSequenceState );
		#endif // STORE_SCREEN_SEQUENCE_SPAMMING_DEBUG
		curSequence = newSequence;
		curSequenceState = 0;
		curSequenceTimer = 0f;
		delayForCurrentSequence = delay;
	}
	
	void UpdateStoreScreenSequences()
	{
		float deltaTime = Time.deltaTime;
		
		delayForCurrentSequence -= deltaTime;
		if( delayForCurrentSequence > 0f )
		{
			return;
		}
		else
		{
			delayForCurrentSequence = 0f;
		}
		
		curSequenceTimer += deltaTime;
		switch( curSequence )
		{
		case StoreScreenSequence.DestroyMainElements:
			UpdateDestroyMainElementsSequence();
			break;
		case StoreScreenSequence.DestroyMainAndNavigationElements:
			UpdateDestroyMainAndNavigationElementsSequence();
			break;
		case StoreScreenSequence.ShowCategoryButtons:
			UpdateShowCategoryButtonsSequence();
			break;
		case StoreScreenSequence.ShowAbilitiesPage:
			UpdateShowAbilitiesScreenSequence();
			break;
		case StoreScreenSequence.ShowPickupsPage:
			UpdateShowPickupsScreenSequence();
			break;
		case StoreScreenSequence.ShowBoostsPage:
			UpdateShowBoostsScreenSequence();
			break;
		case StoreScreenSequence.ShowDressUpPage:
			UpdateShowDressUpScreenSequence();
			break;
		case StoreScreenSequence.ShowRewardsPage:
			UpdateShowRewardsScreenSequence();
			break;
		case StoreScreenSequence.ShowMoreKittiesPage:
			UpdateShowMoreKittiesScreenSequence();
			break;
		case StoreScreenSequence.ShowBuyPage:
			UpdateShowBuyScreenSequence();
			break;
		case StoreScreenSequence.ShowIAPBuyPage:
			UpdateShowIAPBuyScreenSequence();
			break;
		case StoreScreenSequence.ShowIAPInProgressPage:
			UpdateShowIAPInProgressScreenSequence();
			break;
		case StoreScreenSequence.ShowIAPFinishedPage:
			UpdateShowIAPFinishedScreenSequence();
			break;
		}
	}
	
	public void UpdateDestroyMainElementsSequence()
	{
		if( curSequenceState == 0 )
		{
			foreach( GameObject item in spawnedMainElements )
			{
				TweenScale tween = item.AddComponent<TweenScale>();
				tween.delay = 0f;
				tween.duration = UIInterButtonDestructionDelay;
				tween.from = new Vector3( 1f, 1f, 1f );
				tween.to = new Vector3( 0f, 0f, 0f );
				tween.style = UITweener.Style.Once;
				tween.method = UITweener.Method.EaseInOut;
			}

			curSequenceState = 1;
			curSequenceTimer = 0f;
		}
		else if( curSequenceState == 1 )
		{
			if( curSequenceTimer > UIInterButtonDestructionDelay )
			{
				while( spawnedMainElements.Count > 0 )
				{
					#if UNITY_FLASH
					UnityExtensions.Destroy( spawnedMainElements.First.Value );
					#else
					Destroy( spawnedMainElements.First.Value );
					#endif
					spawnedMainElements.RemoveFirst();
				}
				SetStoreScreenSequence( StoreScreenSequence.Idle, 0f );
				
			}
		}
	}
	
	public void UpdateDestroyMainAndNavigationElementsSequence()
	{
		RemoveBackButton();
		RemoveLeftButton();
		RemoveRightButton();
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainElements, 0f );
	}
	
	public void UpdateShowCategoryButtonsSequence()
	{
		if( curSequenceState == 0 )
		{
			UpdateCurrencyDisplay();
			curSequenceState = 1;
			curSequenceTimer = 0f;
		}
		else if( curSequenceState == 1 )
		{
			Add2x6Button( 0, "ABILITIES", string.Empty, "ShowAbilitiesPage", false );
			curSequenceState = 2;
			curSequenceTimer = 0f;
		}
		else if( curSequenceState == 2 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 1, "COMING\nSOON", string.Empty, string.Empty, false );
				curSequenceState = 3;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 3 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 2, "PICKUPS", string.Empty, "ShowPickupsPage", false );
				curSequenceState = 4;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 4 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 3, "COMING\nSOON", string.Empty, string.Empty, false );
				curSequenceState = 5;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 5 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 4, "SUPER\nBOOSTERS", string.Empty, "ShowBoostsPage", false );
				curSequenceState = 6;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 6 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				if( AdMobManager.IsFreeVersion )
				{
					Add2x6Button( 5, storePremiumVersionName, string.Empty, "ShowPremiumVersionPage", true );
				}
				curSequenceState = 7;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 7 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				AddBackButton();
				curSequenceState = 7;
				curSequenceTimer = 0f;
			}
		}
	}
	
	public void UpdateShowAbilitiesScreenSequence()
	{
		if( curSequenceState == 0 )
		{
			Add2x6Button( 0, storeTakeMoreDamageAbilityName, "RANK " + GameStateManager.Singleton.TakeMoreDamageAbilityLevel + " / " + 3, "ShowTakeMoreDamageAbilityPage", false );
			curSequenceState = 1;
			curSequenceTimer = 0f;
		}
		else if( curSequenceState == 1 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 1, storeChargeJumpAbilityName, "RANK " + GameStateManager.Singleton.ChargeJumpAbilityLevel + " /" + 2, "ShowChargeJumpAbilityPage", false );
				curSequenceState = 2;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 2 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 2, storeRegenerationAbilityName, "RANK " + GameStateManager.Singleton.RegenerationAbilityLevel + " / " + 3, "ShowRegenerationAbilityPage", false );
				curSequenceState = 3;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 3 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 3, storeAirChargeAbilityName, "RANK " + GameStateManager.Singleton.AirChargeAbilityLevel + " / " + 2, "ShowAirChargeAbilityPage", false );
				curSequenceState = 4;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 4 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				AddBackButton();
				curSequenceState = 5;
				curSequenceTimer = 0f;
			}
		}
	}
	
	public void UpdateShowPickupsScreenSequence()
	{
		if( curSequenceState == 0 )
		{
			Add2x6Button( 0, storeKittyMagnetPickupName, "RANK " + GameStateManager.Singleton.KittyMagnetPickupLevel + " / " + 3, "ShowKittyMagnetPickupPage", false );
			curSequenceState = 1;
			curSequenceTimer = 0f;
		}
		else if( curSequenceState == 1 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 2, storeHealthPickupName, "RANK " + GameStateManager.Singleton.HealthPickupLevel + " / " + 3, "ShowHealthPickupPage", false );
				curSequenceState = 2;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 2 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 4, storeInvulnPickupName, "RANK " + GameStateManager.Singleton.InvulnPickupLevel + " / " + 3, "ShowInvulnPickupPage", false );
				curSequenceState = 3;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 3 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				AddBackButton();
				curSequenceState = 4;
				curSequenceTimer = 0f;
			}
		}
	}
	
	public void UpdateShowBoostsScreenSequence()
	{
		if( curSequenceState == 0 )
		{
			Add2x6Button( 0, storeExtraHealthBoostName, "RANK " + GameStateManager.Singleton.ExtraHealthBoostLevel + " / " + 3, "ShowExtraHealthBoostPage", false );
			curSequenceState = 1;
			curSequenceTimer = 0f;
		}
		else if( curSequenceState == 1 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 1, storeHazardLevelBoostName, string.Empty, "ShowHazardLevelBoostPage", false );
				curSequenceState = 2;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 2 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 2, storeKittyMagnetBoostName, "RANK " + GameStateManager.Singleton.KittyMagnetBoostLevel + " / " + 3, "ShowKittyMagnetBoostPage", false );
				curSequenceState = 3;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 3 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 4, storeInvulnBoostName, "RANK " + GameStateManager.Singleton.InvulnBoostLevel + " / " + 3, "ShowInvulnBoostPage", false );
				curSequenceState = 4;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 4 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				AddBackButton();
				curSequenceState = 5;
				curSequenceTimer = 0f;
			}
		}
	}
	
	public void UpdateShowDressUpScreenSequence()
	{
		if( curSequenceState == 0 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				AddBackButton();
				curSequenceState = 1;
				curSequenceTimer = 0f;
			}
		}
	}
	
	public void UpdateShowRewardsScreenSequence()
	{
		if( curSequenceState == 0 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				AddBackButton();
				AddLeftButton();
				AddRightButton();
				curSequenceState = 1;
				curSequenceTimer = 0f;
			}
		}
	}
	
	public void UpdateShowMoreKittiesScreenSequence()
	{
		if( curSequenceState == 0 )
		{
			Add2x6Button( 0, "GET\n" + GKFontHeader + IAPManager.StoreSmallGKBagSize + "[-]" + GKSymbol, string.Empty, "ShowSmallGKBagPage", true );
			curSequenceState = 1;
			curSequenceTimer = 0f;
		}
		else if( curSequenceState == 1 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 1, storeConvertGKToKName, string.Empty, "ShowConvertGKToKPage", false );
				curSequenceState = 2;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 2 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 2, "GET\n" + GKFontHeader + IAPManager.StoreMediumGKBagSize + "[-]" + GKSymbol, string.Empty, "ShowMediumGKBagPage", true );
				curSequenceState = 3;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 3 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 3, storeKittyDoublerName, string.Empty, "ShowKittyDoublerPage", true );
				curSequenceState = 4;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 4 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 4, "GET\n" + GKFontHeader + IAPManager.StoreLargeGKBagSize + "[-]" + GKSymbol, string.Empty, "ShowLargeGKBagPage", true );
				curSequenceState = 5;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 5 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add2x6Button( 5, storeNineLivesName, string.Empty, "ShowNineLivesPage", true );
				curSequenceState = 6;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 6 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				AddBackButton();
				curSequenceState = 7;
				curSequenceTimer = 0f;
			}
		}
	}
	
	public void UpdateShowBuyScreenSequence()
	{
		if( curSequenceState == 0 )
		{
			AddBuyWindow( buyPageName, buyPageDesc, buyPageRankDesc, buyPageCost, buyPageCostType, buyPageDiscount );
			curSequenceState = 1;
			curSequenceTimer = 0f;
		}
		else if( curSequenceState == 1 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				if( buyPageCost >= 0 )
				{
					Add4x6Button( 11, "BUY", "BuyButtonPressed" );
				}
				else
				{
					Add4x6Button( 11, "OWNED", "OwnedButtonPressed" );
				}
				curSequenceState = 2;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 2 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				AddBackButton();
				curSequenceState = 3;
				curSequenceTimer = 0f;
			}
		}
	}
	
	public void UpdateShowIAPBuyScreenSequence()
	{
		if( curSequenceState == 0 )
		{
			curSequenceState = 1;
			curSequenceTimer = 0f;
			AddIAPBuyWindow( buyPageName, buyPageDesc );
			if( buyPageCode == StoreItemCode.SmallGKBag )
			{
				IAPManager.Singleton.GetPurchaseInfo( IAPManager.IAPTypes.SmallGKBag, gameObject );
			}
			else if( buyPageCode == StoreItemCode.MediumGKBag )
			{
				IAPManager.Singleton.GetPurchaseInfo( IAPManager.IAPTypes.MediumGKBag, gameObject );
			}
			else if( buyPageCode == StoreItemCode.LargeGKBag )
			{
				IAPManager.Singleton.GetPurchaseInfo( IAPManager.IAPTypes.LargeGKBag, gameObject );
			}
			else if( buyPageCode == StoreItemCode.KittyDoubler )
			{
				IAPManager.Singleton.GetPurchaseInfo( IAPManager.IAPTypes.KittyDoubler, gameObject );
			}
			else if( buyPageCode == StoreItemCode.NineLives )
			{
				IAPManager.Singleton.GetPurchaseInfo( IAPManager.IAPTypes.NineLives, gameObject );
			}
		}
		else if( curSequenceState == 1 )
		{
		}
		else if( curSequenceState == 2 )
		{
			if( buyPageCode == StoreItemCode.KittyDoubler && GameStateManager.Singleton.HasKittyDoubler )
			{
				Add4x6Button( 11, "OWNED", "OwnedButtonPressed" );
			}
			else if( buyPageCode == StoreItemCode.NineLives && GameStateManager.Singleton.HasNineLives )
			{
				Add4x6Button( 11, "OWNED", "OwnedButtonPressed" );
			}
			else
			{
				Add4x6Button( 11, "BUY", "BuyButtonPressed" );
			}
			curSequenceState = 3;
			curSequenceTimer = 0f;
		}
		else if( curSequenceState == 3 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				AddBackButton();
				curSequenceState = 4;
				curSequenceTimer = 0f;
			}
		}
	}
	
	public void UpdateShowIAPInProgressScreenSequence()
	{
		if( curSequenceState == 0 )
		{
			AddIAPFinishedWindow( buyPageName, buyPageDesc, "Purchasing item..." );
			curSequenceState = 1;
			curSequenceTimer = 0f;
		}
	}
	
	public void UpdateShowIAPFinishedScreenSequence()
	{
		if( curSequenceState == 0 )
		{
			UpdateCurrencyDisplay();
			AddIAPFinishedWindow( buyPageName, buyPageDesc, buyPageRankDesc );
			curSequenceState = 1;
			curSequenceTimer = 0f;
		}
		else if( curSequenceState == 1 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				Add4x6Button( 11, "OK", "BackButtonPressed" );
				curSequenceState = 2;
				curSequenceTimer = 0f;
			}
		}
		else if( curSequenceState == 2 )
		{
			if( curSequenceTimer >= UIInterButtonCreationDelay )
			{
				AddBackButton();
				curSequenceState = 3;
				curSequenceTimer = 0f;
			}
		}
	}
	
	public void UpdateCurrencyDisplay()
	{
		storeGKLabelReference.text = string.Empty + ScoreManager.Singleton.CurGoldenKittyCredit + "GK";
		storeKLabelInstance.text = string.Empty + ScoreManager.Singleton.CurKittyCredit + "k";
	}
	
	public void ResetScreen()
	{
		storeScreenConsoleLabelReference.text = string.Empty;
	}
	
	void Add2x6Button( int buttonIndex, string buttonLabel, string buttonSubLabel, string buttonMessage, bool makeGolden )
	{
		GameObject newButton = null;
		if( makeGolden )
		{
			newButton = Instantiate( UIStore2x6GoldButtonPrefab ) as GameObject;
		}
		else
		{
			newButton = Instantiate( UIStore2x6GreenButtonPrefab ) as GameObject;
		}
	  	newButton.transform.parent = storeScreenPanelReference.transform;
		newButton.transform.localRotation = Quaternion.identity;
		newButton.transform.localScale = Vector3.one;
		spawnedMainElements.AddLast( newButton );
		int widthMultiplier = buttonIndex / 2;
		int heightMultiplier = 0;
		if( buttonIndex/2f -  widthMultiplier > .0001f )
		{
			heightMultiplier = 1;
		}
		Vector3 buttonLocalPosition = UISpacing2x6TopLeftPosition;
		buttonLocalPosition.x += UISpacing2x6ButtonHoriz * widthMultiplier;
		buttonLocalPosition.y -= UISpacing2x6ButtonVert * heightMultiplier;
		newButton.transform.localPosition = buttonLocalPosition;
		UILabel[] labelRefs = newButton.GetComponentsInChildren<UILabel>();
		UILabel mainLabel = null;
		UILabel subLabel = null;
		if( labelRefs[0].gameObject.name == "Label" )
		{
			mainLabel = labelRefs[0];
			subLabel = labelRefs[1];
		}
		else
		{
			mainLabel = labelRefs[1];
			subLabel = labelRefs[0];
		}
		newButton.name = "Button " + buttonIndex;
		mainLabel.text = buttonLabel;
		subLabel.text = buttonSubLabel;
		if( buttonMessage.Length > 0 )
		{
			UIButtonDelayedMessage buttonRef = newButton.GetComponent<UIButtonDelayedMessage>();
			buttonRef.target = gameObject;
			buttonRef.functionName = buttonMessage;
		}
	}
	
	void Add4x6Button( int buttonIndex, string buttonLabel, string buttonMessage )
	{
		GameObject newButton = Instantiate( UIStore4x6GreenButtonPrefab ) as GameObject;
	  	newButton.transform.parent = storeScreenPanelReference.transform;
		newButton.transform.localRotation = Quaternion.identity;
		newButton.transform.localScale = Vector3.one;
		spawnedMainElements.AddLast( newButton );
		int widthMultiplier = buttonIndex / 4;
		int heightMultiplier = buttonIndex - widthMultiplier * 4;
		Vector3 buttonLocalPosition = UISpacing4x6TopLeftPosition;
		buttonLocalPosition.x += UISpacing4x6ButtonHoriz * widthMultiplier;
		buttonLocalPosition.y -= UISpacing4x6ButtonVert * heightMultiplier;
		newButton.transform.localPosition = buttonLocalPosition;
		UILabel labelRef = newButton.GetComponentInChildren<UILabel>();
		UIButtonDelayedMessage buttonRef = newButton.GetComponent<UIButtonDelayedMessage>();
		buttonRef.target = gameObject;
		newButton.name = "Button " + buttonIndex;
		labelRef.text = buttonLabel;
		buttonRef.functionName = buttonMessage;
	}
	
	void AddBuyWindow( string itemName, string itemDesc, string itemRankDesc, int cost, StoreItemCurrencyType costType, int discountAmount )
	{		
		GameObject newBuyWindow = Instantiate( UIStoreBuyWindowPrefab ) as GameObject;
	  	newBuyWindow.transform.parent = storeScreenPanelReference.transform;
		newBuyWindow.transform.localRotation = Quaternion.identity;
		newBuyWindow.transform.localScale = Vector3.one;
		spawnedMainElements.AddLast( newBuyWindow );
		newBuyWindow.name = "Buy Window";
		newBuyWindow.transform.localPosition = UISpacingBuyWindowPosition;
		UILabel[] labelRefs = newBuyWindow.GetComponentsInChildren<UILabel>();
		UILabel mainLabel = null;
		UILabel descLabel = null;
		UILabel rankLabel = null;
		UILabel costLabel = null;
		UILabel discountLabel = null;
		for( int labelRefsIndex = 0; labelRefsIndex < labelRefs.Length; labelRefsIndex++ )
		{
			if( labelRefs[ labelRefsIndex ].name == "Item Name Label" )
			{
				mainLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item General Description Label" )
			{
				descLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item Rank Description Label" )
			{
				rankLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item Cost Label" )
			{
				costLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item Discount Label" )
			{
				discountLabel = labelRefs[ labelRefsIndex ];
			}
		}
		mainLabel.text = itemName;
		descLabel.text = itemDesc;
		if( cost >= 0 )
		{
			if( itemRankDesc == storePremiumVersionRank1Desc )
			{
				rankLabel.text = itemRankDesc;
			}
			else
			{
				rankLabel.text = "Next Rank: " + itemRankDesc;
			}
		}
		else
		{
			rankLabel.text = "Max Rank: " + itemRankDesc;
		}
		if( cost > 0 )
		{
			if( costType == StoreItemCurrencyType.KittyCredits )
			{
				costLabel.text = "Price: " + cost + "k";
			}
			else if( costType == StoreItemCurrencyType.GoldenKittyCredits )
			{
				costLabel.text = "Price: " + GKFontHeader + cost + "GK[-]";
			}
			else
			{
			}
		}
		else if( cost == 0 )
		{
			costLabel.text = "Free";
		}
		else if( cost < 0 )
		{
			if( buyPageCode == StoreItemCode.HazardLevelBoost )
			{
				costLabel.text = "Already At Max";
			}
			else
			{
				costLabel.text = "Already Purchased";	
			}
		}
		if( cost >= 0 && discountAmount > 0 )
		{
			discountLabel.text = string.Empty + discountAmount + "% off";
		}
		else
		{
			discountLabel.text = string.Empty;
		}
	}
	
	void AddIAPBuyWindow( string itemName, string itemDesc )
	{		
		GameObject newBuyWindow = Instantiate( UIStoreBuyWindowPrefab ) as GameObject;
	  	newBuyWindow.transform.parent = storeScreenPanelReference.transform;
		newBuyWindow.transform.localRotation = Quaternion.identity;
		newBuyWindow.transform.localScale = Vector3.one;
		spawnedMainElements.AddLast( newBuyWindow );
		newBuyWindow.name = "IAP Buy Window";
		newBuyWindow.transform.localPosition = UISpacingBuyWindowPosition;
		UILabel[] labelRefs = newBuyWindow.GetComponentsInChildren<UILabel>();
		UILabel mainLabel = null;
		UILabel descLabel = null;
		UILabel rankLabel = null;
		UILabel costLabel = null;
		UILabel discountLabel = null;
		for( int labelRefsIndex = 0; labelRefsIndex < labelRefs.Length; labelRefsIndex++ )
		{
			if( labelRefs[ labelRefsIndex ].name == "Item Name Label" )
			{
				mainLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item General Description Label" )
			{
				descLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item Rank Description Label" )
			{
				rankLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item Cost Label" )
			{
				costLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item Discount Label" )
			{
				discountLabel = labelRefs[ labelRefsIndex ];
			}
		}
		mainLabel.text = itemName;
		descLabel.text = itemDesc;
		rankLabel.text = "Downloading purchase information...";
		costLabel.text = string.Empty;
		discountLabel.text = string.Empty;
	}
	
	void UpdateIAPBuyWindow( string purchaseDesc, string price )
	{		
		GameObject window = GameObject.Find( "IAP Buy Window" );
		if( window == null )
		{
			return;
		}
		UILabel[] labelRefs = window.GetComponentsInChildren<UILabel>();
		UILabel rankLabel = null;
		UILabel costLabel = null;
		UILabel discountLabel = null;
		for( int labelRefsIndex = 0; labelRefsIndex < labelRefs.Length; labelRefsIndex++ )
		{
			if( labelRefs[ labelRefsIndex ].name == "Item Rank Description Label" )
			{
				rankLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item Cost Label" )
			{
				costLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item Discount Label" )
			{
				discountLabel = labelRefs[ labelRefsIndex ];
			}
		}
		rankLabel.text = purchaseDesc;
		costLabel.text = price;
		if( buyPageDiscount > 0 )
		{
			discountLabel.text = string.Empty + buyPageDiscount + "% off";
		}
		else
		{
			discountLabel.text = string.Empty;
		}
	}
	
	void AddIAPFinishedWindow( string itemName, string itemDesc, string purchaseResponse )
	{
		GameObject newBuyWindow = Instantiate( UIStoreBuyWindowPrefab ) as GameObject;
	  	newBuyWindow.transform.parent = storeScreenPanelReference.transform;
		newBuyWindow.transform.localRotation = Quaternion.identity;
		newBuyWindow.transform.localScale = Vector3.one;
		spawnedMainElements.AddLast( newBuyWindow );
		newBuyWindow.name = "IAP Finished Window";
		newBuyWindow.transform.localPosition = UISpacingBuyWindowPosition;
		UILabel[] labelRefs = newBuyWindow.GetComponentsInChildren<UILabel>();
		UILabel mainLabel = null;
		UILabel descLabel = null;
		UILabel rankLabel = null;
		UILabel costLabel = null;
		UILabel discountLabel = null;
		for( int labelRefsIndex = 0; labelRefsIndex < labelRefs.Length; labelRefsIndex++ )
		{
			if( labelRefs[ labelRefsIndex ].name == "Item Name Label" )
			{
				mainLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item General Description Label" )
			{
				descLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item Rank Description Label" )
			{
				rankLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item Cost Label" )
			{
				costLabel = labelRefs[ labelRefsIndex ];
			}
			else if( labelRefs[ labelRefsIndex ].name == "Item Discount Label" )
			{
				discountLabel = labelRefs[ labelRefsIndex ];
			}
		}
		mainLabel.text = itemName;
		descLabel.text = itemDesc;
		rankLabel.text = purchaseResponse;
		costLabel.text = string.Empty;
		discountLabel.text = string.Empty;
	}
	
	
	bool BackButtonExists()
	{
		if( spawnedBackButton != null )
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	void AddBackButton()
	{
		// Check to see if it already exists. If it does, return, we don't need to make another.
		if( spawnedBackButton != null )
		{
			return;
		}
		spawnedBackButton = Instantiate( UIStoreBackButtonPrefab ) as GameObject;
		spawnedBackButton.transform.parent = storeScreenPanelReference.transform;
		spawnedBackButton.transform.localPosition = UIBackButtonPosition;
		spawnedBackButton.transform.localRotation = Quaternion.identity;
		spawnedBackButton.transform.localScale = Vector3.one;
		UIButtonDelayedMessage buttonRef = spawnedBackButton.GetComponent<UIButtonDelayedMessage>();
		buttonRef.target = gameObject;
		buttonRef.functionName = "BackButtonPressed";
	}
	
	void RemoveBackButton()
	{
		if( spawnedBackButton == null )
		{
			return;
		}
		if( spawnedBackButton.GetComponent<TweenScale>() != null )
		{
			return;
		}
		TweenScale tween = spawnedBackButton.AddComponent<TweenScale>();
		tween.delay = 0f;
		tween.duration = UIInterButtonDestructionDelay;
		tween.from = new Vector3( 1f, 1f, 1f );
		tween.to = new Vector3( 0f, 0f, 0f );
		tween.style = UITweener.Style.Once;
		tween.method = UITweener.Method.EaseInOut;
		tween.callWhenFinished = "BackButtonReadyForDestruction";
		tween.eventReceiver = gameObject;
	}
	
	void AddLeftButton()
	{
		spawnedLeftButton = Instantiate( UIStoreLeftButtonPrefab ) as GameObject;
		spawnedLeftButton.transform.parent = storeScreenPanelReference.transform;
		spawnedLeftButton.transform.localPosition = UILeftButtonPosition;
		spawnedLeftButton.transform.localRotation = Quaternion.identity;
		spawnedLeftButton.transform.localScale = Vector3.one;
	}
	
	void RemoveLeftButton()
	{
		if( spawnedLeftButton == null )
		{
			return;
		}
		if( spawnedLeftButton.GetComponent<TweenScale>() != null )
		{
			return;
		}
		TweenScale tween = spawnedLeftButton.AddComponent<TweenScale>();
		tween.delay = 0f;
		tween.duration = UIInterButtonDestructionDelay;
		tween.from = new Vector3( 1f, 1f, 1f );
		tween.to = new Vector3( 0f, 0f, 0f );
		tween.style = UITweener.Style.Once;
		tween.method = UITweener.Method.EaseInOut;
		tween.callWhenFinished = "LeftButtonReadyForDestruction";
		tween.eventReceiver = gameObject;
	}
	
	void AddRightButton()
	{
		spawnedRightButton = Instantiate( UIStoreRightButtonPrefab ) as GameObject;
		spawnedRightButton.transform.parent = storeScreenPanelReference.transform;
		spawnedRightButton.transform.localPosition = UIRightButtonPosition;
		spawnedRightButton.transform.localRotation = Quaternion.identity;
		spawnedRightButton.transform.localScale = Vector3.one;
	}
	
	void RemoveRightButton()
	{
		if( spawnedRightButton == null )
		{
			return;
		}
		if( spawnedRightButton.GetComponent<TweenScale>() != null )
		{
			return;
		}
		TweenScale tween = spawnedRightButton.AddComponent<TweenScale>();
		tween.delay = 0f;
			tween.duration = UIInterButtonDestructionDelay;
		tween.from = new Vector3( 1f, 1f, 1f );
		tween.to = new Vector3( 0f, 0f, 0f );
		tween.style = UITweener.Style.Once;
		tween.method = UITweener.Method.EaseInOut;
		tween.callWhenFinished = "RightButtonReadyForDestruction";
		tween.eventReceiver = gameObject;
	}
	
	public void SetConsoleText( string newText )
	{
		storeScreenConsoleLabelReference.text = newText;
	}
	
	//---------receives sends-----------//
	
	public void BackButtonPressed()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		else if( curSequence == StoreScreenSequence.ShowAbilitiesPage || curSequence == StoreScreenSequence.ShowBoostsPage || curSequence == StoreScreenSequence.ShowDressUpPage || curSequence == StoreScreenSequence.ShowMoreKittiesPage || curSequence == StoreScreenSequence.ShowPickupsPage || curSequence == StoreScreenSequence.ShowRewardsPage )
		{
			SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
			showCategoryButtons = true;
		}
		else if( curSequence == StoreScreenSequence.ShowCategoryButtons )
		{
			mainRoomRegionReference.gameObject.SendMessage( "GoDownstairs" );
		}
		else if( curSequence == StoreScreenSequence.ShowBuyPage )
		{
			SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
			if( buyPageCode <= StoreItemCode.AirChargeAbility )
			{
				showAbilitiesPage = true;
			}
			else if( buyPageCode <= StoreItemCode.InvulnPickup )
			{
				showPickupsPage = true;
			}
			else if( buyPageCode <= StoreItemCode.HazardLevelBoost )
			{
				showBoostsPage = true;
			}
			else if( buyPageCode == StoreItemCode.ConvertGKToK )
			{
				showMoreKittiesPage = true;
			}
			else
			{
				showCategoryButtons = true;
			}
		}
		else if( curSequence == StoreScreenSequence.ShowIAPBuyPage || curSequence == StoreScreenSequence.ShowIAPFinishedPage )
		{
			SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
			showMoreKittiesPage = true;
		}
	}
	
	public void BackButtonReadyForDestruction()
	{
		if( spawnedBackButton != null )
		{
			#if UNITY_FLASH
			UnityExtensions.Destroy( spawnedBackButton );
			#else
			Destroy( spawnedBackButton );
			#endif
			spawnedBackButton = null;
		}
	}
	
	public void LeftButtonReadyForDestruction()
	{
		if( spawnedLeftButton != null )
		{
			#if UNITY_FLASH
			UnityExtensions.Destroy( spawnedLeftButton );
			#else
			Destroy( spawnedLeftButton );
			#endif
			spawnedLeftButton = null;
		}
	}
	
	public void RightButtonReadyForDestruction()
	{
		if( spawnedRightButton != null )
		{
			#if UNITY_FLASH
			UnityExtensions.Destroy( spawnedRightButton );
			#else
			Destroy( spawnedRightButton );
			#endif
			spawnedRightButton = null;
		}
	}
	
	public void OwnedButtonPressed()
	{
		storeKittyReference.BroadcastMessage( "KittySad", SendMessageOptions.DontRequireReceiver );
	}
	
	public void BuyButtonPressed()
	{
		// First, attempt to charge the player. If they don't have enough credits, refuse.
		if( buyPageCostType == StoreItemCurrencyType.KittyCredits )
		{
			if( ScoreManager.Singleton.CurKittyCredit >= buyPageCost )
			{
				ScoreManager.Singleton.RemoveSpentKittyCredits( buyPageCost );
			}
			else
			{
				storeKittyReference.BroadcastMessage( "KittySad", SendMessageOptions.DontRequireReceiver );
				return;
			}
		}
		else if( buyPageCostType == StoreItemCurrencyType.GoldenKittyCredits )
		{
			if( ScoreManager.Singleton.CurGoldenKittyCredit >= buyPageCost )
			{
				ScoreManager.Singleton.RemoveSpentGoldenKittyCredits( buyPageCost );
			}
			else
			{
				storeKittyReference.BroadcastMessage( "KittySad", SendMessageOptions.DontRequireReceiver );
				return;
			}
		}
		else if( buyPageCostType == StoreItemCurrencyType.RealMoney )
		{
		}
		// Success, we're good to give them what they want.
		bool goBackAfterPurchase = false;
		bool inProgressWhilePurchasing = false;
		bool modifyItemRevisits = false;
		switch( buyPageCode )
		{
		case StoreItemCode.TakeMoreDamageAbility:
			if( GameStateManager.Singleton.TakeMoreDamageAbilityLevel < 3 )
			{
				GameStateManager.Singleton.TakeMoreDamageAbilityLevel++;
				goBackAfterPurchase = true;
			}
			break;
		case StoreItemCode.ChargeJumpAbility:
			if( GameStateManager.Singleton.ChargeJumpAbilityLevel < 2 )
			{
				GameStateManager.Singleton.ChargeJumpAbilityLevel++;
				goBackAfterPurchase = true;
			}
			break;
		case StoreItemCode.RegenerationAbility:
			if( GameStateManager.Singleton.RegenerationAbilityLevel < 3 )
			{
				GameStateManager.Singleton.RegenerationAbilityLevel++;
				goBackAfterPurchase = true;
			}
			break;
		case StoreItemCode.AirChargeAbility:
			if( GameStateManager.Singleton.AirChargeAbilityLevel < 2 )
			{
				GameStateManager.Singleton.AirChargeAbilityLevel++;
				goBackAfterPurchase = true;
			}
			break;
		case StoreItemCode.KittyMagnetPickup:
			if( GameStateManager.Singleton.KittyMagnetPickupLevel < 3 )
			{
				GameStateManager.Singleton.KittyMagnetPickupLevel++;
				goBackAfterPurchase = true;
			}
			break;
		case StoreItemCode.HealthPickup:
			if( GameStateManager.Singleton.HealthPickupLevel < 3 )
			{
				GameStateManager.Singleton.HealthPickupLevel++;
				goBackAfterPurchase = true;
			}
			break;
		case StoreItemCode.InvulnPickup:
			if( GameStateManager.Singleton.InvulnPickupLevel < 3 )
			{
				GameStateManager.Singleton.InvulnPickupLevel++;
				goBackAfterPurchase = true;
			}
			break;
		case StoreItemCode.ExtraHealthBoost:
			if( GameStateManager.Singleton.ExtraHealthBoostLevel < 3 )
			{
				GameStateManager.Singleton.ExtraHealthBoostLevel++;
				goBackAfterPurchase = true;
				modifyItemRevisits = true;
			}
			break;
		case StoreItemCode.KittyMagnetBoost:
			if( GameStateManager.Singleton.KittyMagnetBoostLevel < 3 )
			{
				GameStateManager.Singleton.KittyMagnetBoostLevel++;
				goBackAfterPurchase = true;
				modifyItemRevisits = true;
			}
			break;
		case StoreItemCode.InvulnBoost:
			if( GameStateManager.Singleton.InvulnBoostLevel < 3 )
			{
				GameStateManager.Singleton.InvulnBoostLevel++;
				goBackAfterPurchase = true;
				modifyItemRevisits = true;
			}
			break;
		case StoreItemCode.HazardLevelBoost:
			if( HazardManager.Singleton.IncreaseHazardLevel() )
			{
				modifyItemRevisits = true;
			}
			else
			{
				if( buyPageCostType == StoreItemCurrencyType.KittyCredits )
				{
					ScoreManager.Singleton.AddEarnedKittyCredits( buyPageCost );
					storeKittyReference.BroadcastMessage( "KittySad", SendMessageOptions.DontRequireReceiver );
				}
				else if( buyPageCostType == StoreItemCurrencyType.GoldenKittyCredits )
				{
					ScoreManager.Singleton.AddEarnedGoldenKittyCredits( buyPageCost );
					storeKittyReference.BroadcastMessage( "KittySad", SendMessageOptions.DontRequireReceiver );
				}
			}
			break;
		case StoreItemCode.ConvertGKToK:
			ScoreManager.Singleton.AddPurchasedKittyCredits( storeGKToKValue );
			break;
		case StoreItemCode.SmallGKBag:
			IAPManager.Singleton.Purchase( IAPManager.IAPTypes.SmallGKBag, gameObject );
			inProgressWhilePurchasing = true;
			break;
		case StoreItemCode.MediumGKBag:
			IAPManager.Singleton.Purchase( IAPManager.IAPTypes.MediumGKBag, gameObject );
			inProgressWhilePurchasing = true;
			break;
		case StoreItemCode.LargeGKBag:
			IAPManager.Singleton.Purchase( IAPManager.IAPTypes.LargeGKBag, gameObject );
			inProgressWhilePurchasing = true;
			break;
		case StoreItemCode.KittyDoubler:
			IAPManager.Singleton.Purchase( IAPManager.IAPTypes.KittyDoubler, gameObject );
			inProgressWhilePurchasing = true;
			break;
		case StoreItemCode.NineLives:
			IAPManager.Singleton.Purchase( IAPManager.IAPTypes.NineLives, gameObject );
			inProgressWhilePurchasing = true;
			break;
		case StoreItemCode.PremiumVersion:
			Application.OpenURL( IAPManager.GetStoreURL() );
			goBackAfterPurchase = true;
			break;
		}
		UpdateCurrencyDisplay();
		if( !inProgressWhilePurchasing )
		{
			MetricsManager.Singleton.StoreBoughtAnything( buyPageCode );
		}
		if( buyPageCostType == StoreItemCurrencyType.KittyCredits )
		{
			MetricsManager.Singleton.StoreBoughtSomethingFakeMoney( buyPageCode, false );
		}
		else if( buyPageCostType == StoreItemCurrencyType.GoldenKittyCredits )
		{
			MetricsManager.Singleton.StoreBoughtSomethingFakeMoney( buyPageCode, true );
		}
		else if( buyPageCostType == StoreItemCurrencyType.RealMoney && !inProgressWhilePurchasing )
		{
			MetricsManager.Singleton.StoreBoughtSomethingRealMoney( buyPageCode );
		}
		if( goBackAfterPurchase )
		{
			storeKittyReference.BroadcastMessage( "KittyCelebration", SendMessageOptions.DontRequireReceiver );
			mainRoomRegionReference.UpdateHazardDisplays();
			BackButtonPressed();
		}
		else if( inProgressWhilePurchasing )
		{
			SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
			showIAPInProgressPage = true;
		}
		if( modifyItemRevisits )
		{
			if( !goBackAfterPurchase )
			{
				storeKittyReference.BroadcastMessage( "KittyCelebration", SendMessageOptions.DontRequireReceiver );
				mainRoomRegionReference.UpdateHazardDisplays();
			}
			MissionManager.Singleton.AddProgressTowardGoal( MissionManager.GoalType.BuyBoost, 1 );
			MissionManager.Singleton.SaveMissionData();
		}
	}
	
	public void ShowAbilitiesPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showAbilitiesPage = true;
	}
	
	public void ShowPickupsPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showPickupsPage = true;
	}
	
	public void ShowBoostsPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBoostsPage = true;
	}
	
	public void ShowDressUpPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showDressUpPage = true;
	}
	
	public void ShowRewardsPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showRewardsPage = true;
	}
	
	public void ShowMoreKittiesPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showMoreKittiesPage = true;
	}
	
	public void ShowTakeMoreDamageAbilityPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBuyPage = true;
		buyPageCode = StoreItemCode.TakeMoreDamageAbility;
		buyPageName = storeTakeMoreDamageAbilityName;
		buyPageDesc = storeTakeMoreDamageAbilityDesc;
		if( GameStateManager.Singleton.TakeMoreDamageAbilityLevel == 0 )
		{
			buyPageRankDesc = storeTakeMoreDamageAbilityRank1Desc;
			buyPageCost = storeTakeMoreDamageAbilityRank1Cost;
			buyPageCostType = storeTakeMoreDamageAbilityRank1CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.TakeMoreDamageAbilityLevel == 1 )
		{
			buyPageRankDesc = storeTakeMoreDamageAbilityRank2Desc;
			buyPageCost = storeTakeMoreDamageAbilityRank2Cost;
			buyPageCostType = storeTakeMoreDamageAbilityRank2CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.TakeMoreDamageAbilityLevel == 2 )
		{
			buyPageRankDesc = storeTakeMoreDamageAbilityRank3Desc;
			buyPageCost = storeTakeMoreDamageAbilityRank3Cost;
			buyPageCostType = storeTakeMoreDamageAbilityRank3CostType;
			buyPageDiscount = 0;
		}
		else
		{
			buyPageRankDesc = storeTakeMoreDamageAbilityRank3Desc;
			buyPageCost = -1;
			buyPageCostType = storeTakeMoreDamageAbilityRank3CostType;
			buyPageDiscount = 0;
		}
	}
	
	public void ShowChargeJumpAbilityPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBuyPage = true;
		buyPageCode = StoreItemCode.ChargeJumpAbility;
		buyPageName = storeChargeJumpAbilityName;
		buyPageDesc = storeChargeJumpAbilityDesc;
		if( GameStateManager.Singleton.ChargeJumpAbilityLevel == 0 )
		{
			buyPageRankDesc = storeChargeJumpAbilityRank1Desc;
			buyPageCost = storeChargeJumpAbilityRank1Cost;
			buyPageCostType = storeChargeJumpAbilityRank1CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.ChargeJumpAbilityLevel == 1 )
		{
			buyPageRankDesc = storeChargeJumpAbilityRank2Desc;
			buyPageCost = storeChargeJumpAbilityRank2Cost;
			buyPageCostType = storeChargeJumpAbilityRank2CostType;
			buyPageDiscount = 0;
		}
		else
		{
			buyPageRankDesc = storeChargeJumpAbilityRank2Desc;
			buyPageCost = -1;
			buyPageCostType = storeChargeJumpAbilityRank2CostType;
			buyPageDiscount = 0;
		}
	}
	
	public void ShowRegenerationAbilityPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBuyPage = true;
		buyPageCode = StoreItemCode.RegenerationAbility;
		buyPageName = storeRegenerationAbilityName;
		buyPageDesc = storeRegenerationAbilityDesc;
		if( GameStateManager.Singleton.RegenerationAbilityLevel == 0 )
		{
			buyPageRankDesc = storeRegenerationAbilityRank1Desc;
			buyPageCost = storeRegenerationAbilityRank1Cost;
			buyPageCostType = storeRegenerationAbilityRank1CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.RegenerationAbilityLevel == 1 )
		{
			buyPageRankDesc = storeRegenerationAbilityRank2Desc;
			buyPageCost = storeRegenerationAbilityRank2Cost;
			buyPageCostType = storeRegenerationAbilityRank2CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.RegenerationAbilityLevel == 2 )
		{
			buyPageRankDesc = storeRegenerationAbilityRank3Desc;
			buyPageCost = storeRegenerationAbilityRank3Cost;
			buyPageCostType = storeRegenerationAbilityRank3CostType;
			buyPageDiscount = 0;
		}
		else
		{
			buyPageRankDesc = storeRegenerationAbilityRank3Desc;
			buyPageCost = -1;
			buyPageCostType = storeRegenerationAbilityRank3CostType;
			buyPageDiscount = 0;
		}
	}
	
	public void ShowAirChargeAbilityPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBuyPage = true;
		buyPageCode = StoreItemCode.AirChargeAbility;
		buyPageName = storeAirChargeAbilityName;
		buyPageDesc = storeAirChargeAbilityDesc;
		if( GameStateManager.Singleton.AirChargeAbilityLevel == 0 )
		{
			buyPageRankDesc = storeAirChargeAbilityRank1Desc;
			buyPageCost = storeAirChargeAbilityRank1Cost;
			buyPageCostType = storeAirChargeAbilityRank1CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.AirChargeAbilityLevel == 1 )
		{
			buyPageRankDesc = storeAirChargeAbilityRank2Desc;
			buyPageCost = storeAirChargeAbilityRank2Cost;
			buyPageCostType = storeAirChargeAbilityRank2CostType;
			buyPageDiscount = 0;
		}
		else
		{
			buyPageRankDesc = storeAirChargeAbilityRank2Desc;
			buyPageCost = -1;
			buyPageCostType = storeAirChargeAbilityRank2CostType;
			buyPageDiscount = 0;
		}
	}
	
	public void ShowKittyMagnetPickupPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBuyPage = true;
		buyPageCode = StoreItemCode.KittyMagnetPickup;
		buyPageName = storeKittyMagnetPickupName;
		buyPageDesc = storeKittyMagnetPickupDesc;
		if( GameStateManager.Singleton.KittyMagnetPickupLevel == 0 )
		{
			buyPageRankDesc = storeKittyMagnetPickupRank1Desc;
			buyPageCost = storeKittyMagnetPickupRank1Cost;
			buyPageCostType = storeKittyMagnetPickupRank1CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.KittyMagnetPickupLevel == 1 )
		{
			buyPageRankDesc = storeKittyMagnetPickupRank2Desc;
			buyPageCost = storeKittyMagnetPickupRank2Cost;
			buyPageCostType = storeKittyMagnetPickupRank2CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.KittyMagnetPickupLevel == 2 )
		{
			buyPageRankDesc = storeKittyMagnetPickupRank3Desc;
			buyPageCost = storeKittyMagnetPickupRank3Cost;
			buyPageCostType = storeKittyMagnetPickupRank3CostType;
			buyPageDiscount = 0;
		}
		else
		{
			buyPageRankDesc = storeKittyMagnetPickupRank3Desc;
			buyPageCost = -1;
			buyPageCostType = storeKittyMagnetPickupRank3CostType;
			buyPageDiscount = 0;
		}
	}
	
	public void ShowHealthPickupPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBuyPage = true;
		buyPageCode = StoreItemCode.HealthPickup;
		buyPageName = storeHealthPickupName;
		buyPageDesc = storeHealthPickupDesc;
		if( GameStateManager.Singleton.HealthPickupLevel == 0 )
		{
			buyPageRankDesc = storeHealthPickupRank1Desc;
			buyPageCost = storeHealthPickupRank1Cost;
			buyPageCostType = storeHealthPickupRank1CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.HealthPickupLevel == 1 )
		{
			buyPageRankDesc = storeHealthPickupRank2Desc;
			buyPageCost = storeHealthPickupRank2Cost;
			buyPageCostType = storeHealthPickupRank2CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.HealthPickupLevel == 2 )
		{
			buyPageRankDesc = storeHealthPickupRank3Desc;
			buyPageCost = storeHealthPickupRank3Cost;
			buyPageCostType = storeHealthPickupRank3CostType;
			buyPageDiscount = 0;
		}
		else
		{
			buyPageRankDesc = storeHealthPickupRank3Desc;
			buyPageCost = -1;
			buyPageCostType = storeHealthPickupRank3CostType;
			buyPageDiscount = 0;
		}
	}
	
	public void ShowInvulnPickupPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBuyPage = true;
		buyPageCode = StoreItemCode.InvulnPickup;
		buyPageName = storeInvulnPickupName;
		buyPageDesc = storeInvulnPickupDesc;
		if( GameStateManager.Singleton.InvulnPickupLevel == 0 )
		{
			buyPageRankDesc = storeInvulnPickupRank1Desc;
			buyPageCost = storeInvulnPickupRank1Cost;
			buyPageCostType = storeInvulnPickupRank1CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.InvulnPickupLevel == 1 )
		{
			buyPageRankDesc = storeInvulnPickupRank2Desc;
			buyPageCost = storeInvulnPickupRank2Cost;
			buyPageCostType = storeInvulnPickupRank2CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.InvulnPickupLevel == 2 )
		{
			buyPageRankDesc = storeInvulnPickupRank3Desc;
			buyPageCost = storeInvulnPickupRank3Cost;
			buyPageCostType = storeInvulnPickupRank3CostType;
			buyPageDiscount = 0;
		}
		else
		{
			buyPageRankDesc = storeInvulnPickupRank3Desc;
			buyPageCost = -1;
			buyPageCostType = storeInvulnPickupRank3CostType;
			buyPageDiscount = 0;
		}
	}
	
	public void ShowExtraHealthBoostPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBuyPage = true;
		buyPageCode = StoreItemCode.ExtraHealthBoost;
		buyPageName = storeExtraHealthBoostName;
		buyPageDesc = storeExtraHealthBoostDesc;
		if( GameStateManager.Singleton.ExtraHealthBoostLevel == 0 )
		{
			buyPageRankDesc = storeExtraHealthBoostRank1Desc;
			buyPageCost = storeExtraHealthBoostRank1Cost;
			buyPageCostType = storeExtraHealthBoostRank1CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.ExtraHealthBoostLevel == 1 )
		{
			buyPageRankDesc = storeExtraHealthBoostRank2Desc;
			buyPageCost = storeExtraHealthBoostRank2Cost;
			buyPageCostType = storeExtraHealthBoostRank2CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.ExtraHealthBoostLevel == 2 )
		{
			buyPageRankDesc = storeExtraHealthBoostRank3Desc;
			buyPageCost = storeExtraHealthBoostRank3Cost;
			buyPageCostType = storeExtraHealthBoostRank3CostType;
			buyPageDiscount = 0;
		}
		else
		{
			buyPageRankDesc = storeExtraHealthBoostRank3Desc;
			buyPageCost = -1;
			buyPageCostType = storeExtraHealthBoostRank3CostType;
			buyPageDiscount = 0;
		}
	}
	
	public void ShowKittyMagnetBoostPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBuyPage = true;
		buyPageCode = StoreItemCode.KittyMagnetBoost;
		buyPageName = storeKittyMagnetBoostName;
		buyPageDesc = storeKittyMagnetBoostDesc;
		if( GameStateManager.Singleton.KittyMagnetBoostLevel == 0 )
		{
			buyPageRankDesc = storeKittyMagnetBoostRank1Desc;
			buyPageCost = storeKittyMagnetBoostRank1Cost;
			buyPageCostType = storeKittyMagnetBoostRank1CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.KittyMagnetBoostLevel == 1 )
		{
			buyPageRankDesc = storeKittyMagnetBoostRank2Desc;
			buyPageCost = storeKittyMagnetBoostRank2Cost;
			buyPageCostType = storeKittyMagnetBoostRank2CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.KittyMagnetBoostLevel == 2 )
		{
			buyPageRankDesc = storeKittyMagnetBoostRank3Desc;
			buyPageCost = storeKittyMagnetBoostRank3Cost;
			buyPageCostType = storeKittyMagnetBoostRank3CostType;
			buyPageDiscount = 0;
		}
		else
		{
			buyPageRankDesc = storeKittyMagnetBoostRank3Desc;
			buyPageCost = -1;
			buyPageCostType = storeKittyMagnetBoostRank3CostType;
			buyPageDiscount = 0;
		}
	}
	
	public void ShowInvulnBoostPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBuyPage = true;
		buyPageCode = StoreItemCode.InvulnBoost;
		buyPageName = storeInvulnBoostName;
		buyPageDesc = storeInvulnBoostDesc;
		if( GameStateManager.Singleton.InvulnBoostLevel == 0 )
		{
			buyPageRankDesc = storeInvulnBoostRank1Desc;
			buyPageCost = storeInvulnBoostRank1Cost;
			buyPageCostType = storeInvulnBoostRank1CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.InvulnBoostLevel == 1 )
		{
			buyPageRankDesc = storeInvulnBoostRank2Desc;
			buyPageCost = storeInvulnBoostRank2Cost;
			buyPageCostType = storeInvulnBoostRank2CostType;
			buyPageDiscount = 0;
		}
		else if( GameStateManager.Singleton.InvulnBoostLevel == 2 )
		{
			buyPageRankDesc = storeInvulnBoostRank3Desc;
			buyPageCost = storeInvulnBoostRank3Cost;
			buyPageCostType = storeInvulnBoostRank3CostType;
			buyPageDiscount = 0;
		}
		else
		{
			buyPageRankDesc = storeInvulnBoostRank3Desc;
			buyPageCost = -1;
			buyPageCostType = storeInvulnBoostRank3CostType;
			buyPageDiscount = 0;
		}
	}
	
	public void ShowHazardLevelBoostPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBuyPage = true;
		buyPageCode = StoreItemCode.HazardLevelBoost;
		buyPageName = storeHazardLevelBoostName;
		buyPageDesc = storeHazardLevelBoostDesc;
		if( ( HazardManager.Singleton.CurHazardLevel < HazardManager.MaxHazardLevel ) )
		{
			buyPageRankDesc = storeHazardLevelBoostRank1Desc;
			buyPageCost = storeHazardLevelBoostRank1Cost;
			buyPageCostType = storeHazardLevelBoostRank1CostType;
			buyPageDiscount = 0;
		}
		else
		{
			buyPageRankDesc = storeHazardLevelBoostRank1Desc;
			buyPageCost = -1;
			buyPageCostType = storeHazardLevelBoostRank1CostType;
			buyPageDiscount = 0;
		}
	}
	
	public void ShowConvertGKToKPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBuyPage = true;
		buyPageCode = StoreItemCode.ConvertGKToK;
		buyPageName = storeConvertGKToKName;
		buyPageDesc = storeConvertGKToKDesc;
		buyPageRankDesc = storeConvertGKToKRank1Desc;
		buyPageCost = storeConvertGKToKRank1Cost;
		buyPageCostType = storeConvertGKToKRank1CostType;
		buyPageDiscount = 0;
	}
	
	public void DoRestorePurchases()
	{
		#if ( ( UNITY_IPHONE && !UNITY_EDITOR ) || UNITY_FLASH )
		IAPManager.Singleton.RestorePurchases();
		#endif
	}
	
	public void ShowSmallGKBagPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showIAPBuyPage = true;
		buyPageCode = StoreItemCode.SmallGKBag;
		buyPageName = "GET\n" + GKFontHeader + IAPManager.StoreSmallGKBagSize + "[-]" + GKSymbol;
		buyPageDesc = storeSmallGKBagDesc;
		buyPageRankDesc = storeSmallGKBagRank1Desc;
		buyPageCost = storeSmallGKBagRank1Cost;
		buyPageCostType = storeSmallGKBagRank1CostType;
		buyPageDiscount = 0;
	}
	
	public void ShowMediumGKBagPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showIAPBuyPage = true;
		buyPageCode = StoreItemCode.MediumGKBag;
		buyPageName = "GET\n" + GKFontHeader + IAPManager.StoreMediumGKBagSize + "[-]" + GKSymbol;
		buyPageDesc = storeMediumGKBagDesc;
		buyPageRankDesc = storeMediumGKBagRank1Desc;
		buyPageCost = storeMediumGKBagRank1Cost;
		buyPageCostType = storeMediumGKBagRank1CostType;
		buyPageDiscount = 20;
	}
	
	public void ShowLargeGKBagPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showIAPBuyPage = true;
		buyPageCode = StoreItemCode.LargeGKBag;
		buyPageName = "GET\n" + GKFontHeader + IAPManager.StoreLargeGKBagSize + "[-]" + GKSymbol;
		buyPageDesc = storeLargeGKBagDesc;
		buyPageRankDesc = storeLargeGKBagRank1Desc;
		buyPageCost = storeLargeGKBagRank1Cost;
		buyPageCostType = storeLargeGKBagRank1CostType;
		buyPageDiscount = 50;
	}
	
	public void ShowKittyDoublerPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showIAPBuyPage = true;
		buyPageCode = StoreItemCode.KittyDoubler;
		buyPageName = storeKittyDoublerName;
		buyPageDesc = storeKittyDoublerDesc;
		buyPageRankDesc = storeKittyDoublerRank1Desc;
		buyPageCost = storeKittyDoublerRank1Cost;
		buyPageCostType = storeKittyDoublerRank1CostType;
		buyPageDiscount = 0;
	}
	
	public void ShowNineLivesPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showIAPBuyPage = true;
		buyPageCode = StoreItemCode.NineLives;
		buyPageName = storeNineLivesName;
		buyPageDesc = storeNineLivesDesc;
		buyPageRankDesc = storeNineLivesRank1Desc;
		buyPageCost = storeNineLivesRank1Cost;
		buyPageCostType = storeNineLivesRank1CostType;
		buyPageDiscount = 0;
	}
	
	public void ShowPremiumVersionPage()
	{
		if( curSequence == StoreScreenSequence.DestroyMainElements || curSequence == StoreScreenSequence.DestroyMainAndNavigationElements )
		{
			return;
		}
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
		showBuyPage = true;
		buyPageCode = StoreItemCode.PremiumVersion;
		buyPageName = storePremiumVersionName;
		buyPageDesc = storePremiumVersionDesc;
		buyPageRankDesc = storePremiumVersionRank1Desc;
		buyPageCost = storePremiumVersionRank1Cost;
		buyPageCostType = storePremiumVersionRank1CostType;
		buyPageDiscount = 0;
	}
	
	//------------------------//
	
	public void PurchaseInfoRetrieved( IAPManager.IAPInfo purchaseInfo )
	{
		if( curSequence == StoreScreenSequence.ShowIAPBuyPage || curSequence == StoreScreenSequence.ShowIAPInProgressPage )
		{
			string[] splitPurchaseDescription = purchaseInfo.desc.Split( new string[]{" GK"}, System.StringSplitOptions.RemoveEmptyEntries );
			string artificiallyColoredPurchaseDescription = string.Empty;
			if( splitPurchaseDescription.Length > 0 )
			{
				artificiallyColoredPurchaseDescription = splitPurchaseDescription[0];
			}
			for( int splitIndex = 1; splitIndex < splitPurchaseDescription.Length; splitIndex++ )
			{
				artificiallyColoredPurchaseDescription = artificiallyColoredPurchaseDescription + " " + GKSymbol + splitPurchaseDescription[ splitIndex ];
			}
			string price = GKFontHeader + purchaseInfo.price + "[-]";
			UpdateIAPBuyWindow( artificiallyColoredPurchaseDescription, price );
			curSequenceState++;
		}
	}
	
	public void PurchaseSucceeded( IAPManager.IAPTypes purchaseType )
	{
		if( curSequence == StoreScreenSequence.ShowIAPBuyPage || curSequence == StoreScreenSequence.ShowIAPInProgressPage )
		{
			storeKittyReference.BroadcastMessage( "KittyCelebration", SendMessageOptions.DontRequireReceiver );
			MetricsManager.Singleton.StoreBoughtAnything( buyPageCode );
			MetricsManager.Singleton.StoreBoughtSomethingRealMoney( buyPageCode );
			buyPageRankDesc = "Purchase completed.";
			SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
			showIAPFinishedPage = true;
		}
	}
	
	public void PurchaseFailed( string reason )
	{
		if( curSequence == StoreScreenSequence.ShowIAPBuyPage || curSequence == StoreScreenSequence.ShowIAPInProgressPage )
		{
			storeKittyReference.BroadcastMessage( "KittySad", SendMessageOptions.DontRequireReceiver );
			buyPageRankDesc = string.Empty + reason;
			SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
			showIAPFinishedPage = true;
		}
	}
	
	public void PurchaseCancelled( string reason )
	{
		if( curSequence == StoreScreenSequence.ShowIAPBuyPage || curSequence == StoreScreenSequence.ShowIAPInProgressPage )
		{
			storeKittyReference.BroadcastMessage( "KittySad", SendMessageOptions.DontRequireReceiver );
			buyPageRankDesc = "Purchase cancelled. " + reason;
			SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
			showIAPFinishedPage = true;
		}
	}
	
	//------------------------//
	
	public void OpenDoor()
	{
		UpdateCurrencyDisplay();
		SetStoreScreenSequence( StoreScreenSequence.ShowCategoryButtons, 0.5f );
	}

	public void CloseDoor()
	{
		SetStoreScreenSequence( StoreScreenSequence.DestroyMainAndNavigationElements, 0f );
	}
}
