/*
 * Spawns HUD screens from the PathologicalGames SpawnPool named by hudPool, with one main screen
 * at a time and the pause screen tracked on its own. Each main spawn despawns the current screen
 * if it is still active and records the prefab that replaced it, which the IsXActive checks
 * compare against. The two input settings live in PlayerPrefs, not on the object, so they persist
 * between sessions.
 */
using UnityEngine;
using PathologicalGames;

public class GUIManager : MonoBehaviour
{
    public string hudPool = "HUD";
    public Transform emptyUIPrefab;
    public Transform firehouseMainRoomUIPrefab;
    public Transform firehouseShopUIPrefab;
    public Transform pauseScreenUIPrefab;

    private static GUIManager singleton = null;
    public static GUIManager Singleton
    {
        get { return singleton; }
    }

    private Transform curUIPrefab;
    private Transform curUI;
    private Transform pauseScreenUI;

    void Awake()
    {
        singleton = this;
    }

    public bool AreInputButtonsVisible
    {
        // Reads as visible (1) when the key was never saved; IsInputReversed falls back to 0,
        // meaning not reversed.
        get { return PlayerPrefs.GetInt("Input Buttons Visible", 1) == 1; }
        set { PlayerPrefs.SetInt("Input Buttons Visible", value ? 1 : 0); }
    }

    public bool IsInputReversed
    {
        get { return PlayerPrefs.GetInt("Input Reversed") == 1; }
        set { PlayerPrefs.SetInt("Input Reversed", value ? 1 : 0); }
    }

    public void SpawnEmptyUI()
    {
        SpawnUI(emptyUIPrefab);
    }

    public void SpawnFirehouseMainRoomUI()
    {
        SpawnUI(firehouseMainRoomUIPrefab);
    }

    public void SpawnFirehouseShopUI()
    {
        SpawnUI(firehouseShopUIPrefab);
    }

    public bool IsFirehouseMainRoomUIActive()
    {
        return IsUIActive(firehouseMainRoomUIPrefab);
    }

    public bool IsFirehouseShopUIActive()
    {
        return IsUIActive(firehouseShopUIPrefab);
    }

    public void SpawnPauseScreenUI()
    {
        // Stops a second pause screen from being spawned while one is already active.
        if (pauseScreenUI != null && pauseScreenUI.gameObject.activeSelf)
        {
            return;
        }

        pauseScreenUI = GetPool().Spawn(pauseScreenUIPrefab);
    }

    public void DespawnPauseScreenUI()
    {
        if (pauseScreenUI != null && pauseScreenUI.gameObject.activeSelf)
        {
            GetPool().Despawn(pauseScreenUI);
        }
        // Cleared even if the instance was already inactive, so the next SpawnPauseScreenUI always
        // spawns a new one.
        pauseScreenUI = null;
    }

    private bool IsUIActive(Transform prefab)
    {
        // A matching prefab is not enough, because curUI may have gone inactive since it was
        // spawned.
        return curUIPrefab == prefab && curUI != null && curUI.gameObject.activeSelf;
    }

    private void SpawnUI(Transform prefab)
    {
        SpawnPool pool = GetPool();
        if (curUI != null && curUI.gameObject.activeSelf)
        {
            pool.Despawn(curUI);
        }

        curUIPrefab = prefab;
        curUI = pool.Spawn(prefab);
    }

    private SpawnPool GetPool()
    {
        SpawnPool pool = null;
        // Gives null when PoolManager holds no pool under the hudPool name.
        PoolManager.Pools.TryGetValue(hudPool, out pool);
        return pool;
    }
}
