/*
 * Returns the first object of type T found whose GameObject carries tag, or null when none
 * matches.
 */
using UnityEngine;

public static class GameObjectEx
{
    public static T FindObjectOfTypeWithTag<T>(string tag) where T : Component
    {
        foreach (T found in Object.FindObjectsOfType<T>())
        {
            if (found.gameObject.tag == tag)
            {
                return found;
            }
        }

        return null;
    }
}
