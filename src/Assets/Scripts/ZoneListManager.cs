/*
 * Each Awake makes its instance the static Singleton, and GetRandomZoneSceneAtHazard picks one
 * zoneScenes entry at random, returning it and setting levelName to it.
 */
using UnityEngine;

public class ZoneListManager : MonoBehaviour
{
    public string[] zoneScenes;

    private static ZoneListManager singleton = null;
    public static ZoneListManager Singleton
    {
        get { return singleton; }
    }

    void Awake()
    {
        singleton = this;
    }

    public string GetRandomZoneSceneAtHazard(out string levelName)
    {
        levelName = zoneScenes[Random.Range(0, zoneScenes.Length)];
        return levelName;
    }
}
