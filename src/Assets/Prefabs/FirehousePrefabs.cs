/*
 * Builds the firehouse prefab and the pieces it and Game use: Jones, one kitty per type, the
 * deadly fire and the fire door. The firehouse is one trigger region whose FirehouseMainRoomRegion
 * is wired to its parts. These are two door spawners sharing one fire door prefab, a run screen,
 * idling kitties, a main room screen downstairs and a store screen upstairs, stand positions on
 * both floors, and a scene-loading hallway further along x. The firehouse buttons send their
 * messages to the firehouse root, which holds the region.
 */
using UnityEngine;

// Jones, the kitties, the fire doors, the deadly fire and the firehouse with its screens.
public static class FirehousePrefabs
{
    /// <summary>
    /// A pool name shared by Game, which creates a pool of this name in each scene, and by the
    /// firehouse region, which is told to use it.
    /// </summary>
    public const string DeadlyFirePool = "Fire";
    /// <summary>
    /// Serves both as the deadly fire prefab's name and as the type the region is given.
    /// </summary>
    public const string DeadlyFireType = "Deadly Fire";

    /// <summary>
    /// Side lengths of the firehouse's trigger box.
    /// </summary>
    public static readonly Vector3 RegionSize = new Vector3(20f, 20f, 20f);
    /// <summary>
    /// The hallway stand position and the hallway region both sit this far along x from the
    /// firehouse, which puts them at (230, 0, 0) for a zone firehouse.
    /// </summary>
    public static readonly Vector3 ChoiceHallwayOffset = new Vector3(30f, 0f, 0f);

    public static GameObject Player()
    {
        GameObject root = PrefabAsset.Create("Jones");
        // Jones gets the "Player" tag and a solid one-unit box; the Animation component added here
        // is the one the AI is given.
        root.tag = "Player";
        SideScrollingRunnerPlayerAI playerAI = root.AddComponent<SideScrollingRunnerPlayerAI>();
        playerAI.playerAnimation = root.AddComponent<Animation>();
        root.AddComponent<RunnerSoul>();
        PrefabBuilder.Box(root, Vector3.one, false);
        return root;
    }

    public static GameObject Kitty(string kittyType)
    {
        // The prefab is named after its type and its pickup carries the same type, along with a
        // halo child and a 2-unit trigger box.
        GameObject root = PrefabAsset.Create(kittyType);
        root.AddComponent<Animation>();
        KittyPickup pickup = root.AddComponent<KittyPickup>();
        pickup.kittyType = kittyType;
        pickup.haloEffect = PrefabBuilder.Child(root, "Halo");
        root.AddComponent<IdlingKittyAnimation>();
        PrefabBuilder.Box(root, new Vector3(2f, 2f, 2f), true);
        return root;
    }

    public static GameObject DeadlyFire()
    {
        return PrefabAsset.Create(DeadlyFireType);
    }

    /// <summary>
    /// A prefab of its own, not a child; Firehouse builds one and both door spawners share it.
    /// </summary>
    public static GameObject FireDoor()
    {
        GameObject root = PrefabAsset.Create("Fire Door");
        PrefabBuilder.Door(root);
        return root;
    }

    /// <summary>
    /// Idling kitties are bare children with animation only, with no pickup or collider.
    /// </summary>
    static GameObject IdlingKitty(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject kitty = PrefabBuilder.Child(parent, name, localPosition);
        kitty.AddComponent<Animation>();
        kitty.AddComponent<IdlingKittyAnimation>();
        return kitty;
    }

    static RandomSpawner DoorSpawner(GameObject root, string name, Vector3 localPosition, GameObject fireDoor)
    {
        RandomSpawner spawner = PrefabBuilder.Child(root, name, localPosition).AddComponent<RandomSpawner>();
        // The fire door is the spawner's only candidate prefab.
        spawner.prefabs = new GameObject[] { fireDoor };
        return spawner;
    }

    public static GameObject Firehouse()
    {
        GameObject root = PrefabAsset.Create("Firehouse");
        FirehouseMainRoomRegion region = root.AddComponent<FirehouseMainRoomRegion>();
        PrefabBuilder.Box(root, RegionSize, true);
        region.deadlyFirePool = DeadlyFirePool;
        region.deadlyFireType = DeadlyFireType;

        GameObject fireDoor = FireDoor();
        // The doors sit left of centre, outer at -9 and inner at -6 on x, with the run screen at
        // +6.
        region.outerFireDoor = DoorSpawner(root, "Outer Fire Door", new Vector3(-9f, 0f, 0f), fireDoor);
        region.innerFireDoor = DoorSpawner(root, "Inner Fire Door", new Vector3(-6f, 0f, 0f), fireDoor);

        GameObject runScreen = PrefabBuilder.Child(root, "Run Button Screen", new Vector3(6f, 0f, 0f));
        region.runButtonScreen = PrefabBuilder.Door(runScreen);
        // RUN sends GoToChoiceHallway to the firehouse root.
        PrefabBuilder.Button(runScreen, "Run Button", "RUN", root, "GoToChoiceHallway");

        // One idling kitties group is shared by the region and the main room screen.
        region.mainRoomIldingKittiesGroup = PrefabBuilder.Child(root, "Idling Kitties", new Vector3(0f, 0f, 4f));
        IdlingKitty(region.mainRoomIldingKittiesGroup, "Idling Kitty 1", new Vector3(-1f, 0f, 0f));
        IdlingKitty(region.mainRoomIldingKittiesGroup, "Idling Kitty 2", new Vector3(1f, 0f, 0f));

        region.mainRoomScreenHandlerComp = MainRoomScreen(root, region.mainRoomIldingKittiesGroup);
        region.mainRoomHazardLabel = PrefabBuilder.Label(root, "Main Room Hazard Label", string.Empty);

        region.storeScreenHandlerComp = StoreScreen(root, region);
        // The store hazard label hangs under the store screen, while the main room one sits on the
        // root.
        region.storeHazardLabel = PrefabBuilder.Label(region.storeScreenHandlerComp.gameObject, "Store Hazard Label", string.Empty);

        // Stand positions are at height 0 downstairs and 6 upstairs, matching the heights of the
        // main room and store screens; each floor has a screen spot offset by 2 on x and z.
        PrefabBuilder.Child(root, "Firehouse Main Room Downstairs Stand Pos", new Vector3(0f, 0f, 0f));
        PrefabBuilder.Child(root, "Firehouse Main Room Downstairs Screen Stand Pos", new Vector3(2f, 0f, 2f));
        PrefabBuilder.Child(root, "Firehouse Main Room Upstairs Stand Pos", new Vector3(0f, 6f, 0f));
        PrefabBuilder.Child(root, "Firehouse Main Room Upstairs Screen Stand Pos", new Vector3(2f, 6f, 2f));

        PrefabBuilder.Child(root, "Choice Hallway Stand Pos", ChoiceHallwayOffset);
        GameObject hallway = PrefabBuilder.Child(root, "Choice Hallway Region", ChoiceHallwayOffset);
        // The hallway gets a FadeToSceneLoadRegion and a 4-unit trigger box.
        hallway.AddComponent<FadeToSceneLoadRegion>();
        PrefabBuilder.Box(hallway, new Vector3(4f, 4f, 4f), true);
        return root;
    }

    static MainRoomScreenHandler MainRoomScreen(GameObject root, GameObject idlingKittiesGroup)
    {
        GameObject screen = PrefabBuilder.Child(root, "Main Room Screen", new Vector3(2f, 0f, 3f));
        MainRoomScreenHandler handler = screen.AddComponent<MainRoomScreenHandler>();
        // Wire fills the handler's button and window prefabs before its own panel, labels and
        // buttons are added.
        MainRoomPrefabs.Wire(handler);
        handler.mainScreenPanel = PrefabBuilder.Child(screen, "Main Screen Panel").AddComponent<UIPanel>();
        handler.mainRoomScreenKLabel = PrefabBuilder.Label(screen, "Main Room K Label", string.Empty);
        handler.mainRoomScreenGKLabel = PrefabBuilder.Label(screen, "Main Room GK Label", string.Empty);
        handler.mainRoomIldingKittiesGroup = idlingKittiesGroup;
        PrefabBuilder.Door(PrefabBuilder.Child(screen, "Main Room Screen Door"));
        // MISSIONS and UPGRADES send to the firehouse root, not to the screen holding this
        // handler.
        PrefabBuilder.Button(screen, "Missions Button", "MISSIONS", root, "ShowJustMissions");
        PrefabBuilder.Button(screen, "Upgrades Button", "UPGRADES", root, "GoUpstairs");
        return handler;
    }

    static StoreScreenHandler StoreScreen(GameObject root, FirehouseMainRoomRegion region)
    {
        GameObject screen = PrefabBuilder.Child(root, "Store Screen", new Vector3(2f, 6f, 3f));
        StoreScreenHandler handler = screen.AddComponent<StoreScreenHandler>();
        StorePrefabs.Wire(handler);
        // The store handler keeps a reference back to the region that owns it.
        handler.mainRoomRegionReference = region;
        handler.storeScreenPanelReference = PrefabBuilder.Child(screen, "Store Screen Panel").AddComponent<UIPanel>();
        handler.storeScreenConsoleLabelReference = PrefabBuilder.Label(screen, "Store Console Label", string.Empty);
        handler.storeGKLabelReference = PrefabBuilder.Label(screen, "Store GK Label", string.Empty);
        handler.storeKLabelInstance = PrefabBuilder.Label(screen, "Store K Label", string.Empty);
        GameObject currencyButton = PrefabBuilder.Child(screen, "Store Currency Button");
        handler.storeCurrencyButtonReference = currencyButton.AddComponent<UIButtonDelayedMessage>();
        // The caption child is named "Label", so Game reports this button under its parent's name
        // and Tap finds it by "more kitties".
        PrefabBuilder.Label(currencyButton, "Label", "MORE KITTIES");
        // The store kitty is an idling kitty 3 units along x inside the store screen.
        handler.storeKittyReference = IdlingKitty(screen, "Store Kitty", new Vector3(3f, 0f, 0f));
        PrefabBuilder.Door(PrefabBuilder.Child(screen, "Store Screen Door"));
        return handler;
    }
}
