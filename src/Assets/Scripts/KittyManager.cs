/*
 * Spawns kitty objects from a named object pool and switches each one between three behaviours:
 * collectible pickup, running kitty, and idling kitty. It does this by enabling or disabling the
 * KittyPickup and IdlingKittyAnimation components and playing an animation clip. Random spawns
 * draw a type from kittyTypes through a per-type count that keeps any type from falling far behind
 * the others, while pickup spawns may substitute the golden kitty when GameStateManager asks for
 * one. Awake must run before any random spawn, because it sizes the counts array to match
 * kittyTypes.
 */
using UnityEngine;
using PathologicalGames;

public class KittyManager : MonoBehaviour {

    /// <summary>
    /// How far a type's spawn count may trail the randomly picked type's count before it is chosen
    /// instead; see GetRandomKittyType.
    /// </summary>
    private const int numKittyTypesSpawnedRubberband = 3;


    private static KittyManager singleton = null;
    public static KittyManager Singleton
    {
        get
        {
            return singleton;
        }
    }
    


    /// <summary>
    /// Type names, used both as prefab keys in the pool and as the value stored in
    /// KittyPickup.kittyType; numKittyTypesSpawned is indexed in parallel with this array.
    /// </summary>
    public string [] kittyTypes;
    public string goldenKittyType = "Golden Kitty";
    
    /// <summary>
    /// Name of the pool looked up through PoolManager.Pools on every spawn and despawn.
    /// </summary>
    public string kittiesPool = "Kitties";


    private int [] numKittyTypesSpawned;


    public void Awake()
    {
        singleton = this;

        // The counts array takes its length from kittyTypes here, so changing kittyTypes after
        // Awake leaves the two arrays out of step.
        numKittyTypesSpawned = new int[kittyTypes.Length];

        for (int i = 0; i < numKittyTypesSpawned.Length; i++)
        {
            numKittyTypesSpawned[i] = 0;
        }
    }


    public GameObject SpawnRandomKittyPickup(Vector3 pos, Quaternion rot)
    {
        // Tells GameStateManager that the golden kitty was used, so its own check can change for
        // later calls.
        if (GameStateManager.Singleton.ShouldSpawnGoldenKitty)
        {
            GameStateManager.Singleton.GoldenKittyWasSpawned();
            return SpawnKittyPickup(goldenKittyType, pos, rot);
        }
        else
        {
            return SpawnKittyPickup(GetRandomKittyType(), pos, rot);
        }
    }

    public GameObject SpawnRandomKitty(Vector3 pos, Quaternion rot)
    {
        return SpawnKitty(GetRandomKittyType(), pos, rot);
    }

    public GameObject SpawnRandomIdlingKitty(Vector3 pos, Quaternion rot)
    {
        return SpawnIdlingKitty(GetRandomKittyType(), pos, rot);
    }


    public GameObject SpawnGoldenKittyPickup(Vector3 pos, Quaternion rot)
    {
        return SpawnKittyPickup(goldenKittyType, pos, rot);
    }

    public GameObject SpawnGoldenKitty(Vector3 pos, Quaternion rot)
    {
        return SpawnKitty(goldenKittyType, pos, rot);
    }

    public GameObject SpawnGoldenIdlingKitty(Vector3 pos, Quaternion rot)
    {
        return SpawnIdlingKitty(goldenKittyType, pos, rot);
    }


    /// <summary>
    /// Every spawn path writes kittyType onto the KittyPickup component and then applies one of the
    /// three Convert methods, because pooled instances may come back in any previous state.
    /// </summary>
    public GameObject SpawnKittyPickup(string kittyType, Vector3 pos, Quaternion rot)
    {
        GameObject newKittyObj = GetKittyInstance(kittyType, pos, rot);

        KittyPickup kittyPickupComp = newKittyObj.GetComponent<KittyPickup>();
        kittyPickupComp.kittyType = kittyType;
        ConvertToKittyPickup(kittyPickupComp);

        return newKittyObj;
    }

    public GameObject SpawnKitty(string kittyType, Vector3 pos, Quaternion rot)
    {
        GameObject newKittyObj = GetKittyInstance(kittyType, pos, rot);

        KittyPickup kittyPickupComp = newKittyObj.GetComponent<KittyPickup>();
        kittyPickupComp.kittyType = kittyType;

        ConvertToKitty(kittyPickupComp);

        return newKittyObj;
    }

    public GameObject SpawnIdlingKitty(string kittyType, Vector3 pos, Quaternion rot)
    {
        GameObject newKittyObj = GetKittyInstance(kittyType, pos, rot);

        KittyPickup kittyPickupComp = newKittyObj.GetComponent<KittyPickup>();
        kittyPickupComp.kittyType = kittyType;
        ConvertToIdlingKitty(kittyPickupComp);

        return newKittyObj;
    }

    /// <summary>
    /// Returns the object to the kitty pool; this does nothing if no pool with that name is
    /// registered.
    /// </summary>
    public void DespawnKitty(GameObject kittyObj)
    {
        SpawnPool pool = null;
        PoolManager.Pools.TryGetValue(kittiesPool, out pool);
        if (pool != null)
        {
            pool.Despawn(kittyObj.transform);
        }
    }




    /// <summary>
    /// Running state: pickup logic, halo and idle animation are switched off and the "Running" clip
    /// plays.
    /// </summary>
    public void ConvertToKitty(KittyPickup kittyPickupComp)
    {
        if (kittyPickupComp != null)
        {
            kittyPickupComp.enabled = false;

            kittyPickupComp.HideHaloEffect();

            IdlingKittyAnimation idleKittyAnimComp = kittyPickupComp.gameObject.GetComponent<IdlingKittyAnimation>();
            if (idleKittyAnimComp != null)
            {
                idleKittyAnimComp.enabled = false;
            }

            Animation kittyAnim = kittyPickupComp.gameObject.GetComponent<Animation>();
            if (kittyAnim != null)
            {
                kittyAnim.Play("Running");
            }
        }
    }

    /// <summary>
    /// Collectible state: pickup logic and the halo are switched on, the idle animation is switched
    /// off, and the "Pickup" clip plays.
    /// </summary>
    public void ConvertToKittyPickup(KittyPickup kittyPickupComp)
    {
        if (kittyPickupComp != null)
        {
            kittyPickupComp.enabled = true;

            kittyPickupComp.ShowHaloEffect();

            IdlingKittyAnimation idleKittyAnimComp = kittyPickupComp.gameObject.GetComponent<IdlingKittyAnimation>();
            if (idleKittyAnimComp != null)
            {
                idleKittyAnimComp.enabled = false;
            }

            Animation kittyAnim = kittyPickupComp.gameObject.GetComponent<Animation>();
            if (kittyAnim != null)
            {
                kittyAnim.Play("Pickup");
            }
        }
    }

    /// <summary>
    /// Idling state: pickup and halo are switched off and IdlingKittyAnimation is enabled; no clip
    /// is started here.
    /// </summary>
    public void ConvertToIdlingKitty(KittyPickup kittyPickupComp)
    {
        if (kittyPickupComp != null)
        {
            kittyPickupComp.enabled = false;

            kittyPickupComp.HideHaloEffect();

            IdlingKittyAnimation idleKittyAnimComp = kittyPickupComp.gameObject.GetComponent<IdlingKittyAnimation>();
            if (idleKittyAnimComp != null)
            {
                idleKittyAnimComp.enabled = true;
            }
        }
    }

    /// <summary>
    /// Returns null when the named pool is not registered or has no prefab for this type.
    /// </summary>
    private GameObject GetKittyInstance(string kittyType, Vector3 pos, Quaternion rot)
    {
        SpawnPool pool = null;
        PoolManager.Pools.TryGetValue(kittiesPool, out pool);
        if (pool != null)
        {
            Transform tformKittyPrefab = pool.prefabs[kittyType];
            if (tformKittyPrefab != null)
            {
                Transform tformNewKitty = pool.Spawn(tformKittyPrefab, pos, rot);
                return tformNewKitty.gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Starts from a random index and moves to any type whose count is below max(count[picked] − 3,
    /// 0); the threshold is recomputed after each move. Example: counts [5,1,4] with random pick 0
    /// give threshold 2, so index 1 (count 1) is taken; the threshold then becomes 0 and index 2
    /// stays out. Index 1 is returned and its count becomes 2.
    /// </summary>
    private string GetRandomKittyType()
    {
        // With no types configured, an empty name is returned and no count changes.
        if (kittyTypes == null)
        {
            return string.Empty;
        }

        int minIndex = UnityEngine.Random.Range(0, kittyTypes.Length);

        for (int i = 0; i < kittyTypes.Length; i++)
        {
            if (numKittyTypesSpawned[i] < Mathf.Max(numKittyTypesSpawned[minIndex] - numKittyTypesSpawnedRubberband, 0))
            {
                minIndex = i;
            }
        }

        numKittyTypesSpawned[minIndex]++;

        return kittyTypes[minIndex];
    }
}
