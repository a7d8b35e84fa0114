/*
 * Holds only the PowerupType enum, which names three pickup kinds.
 */
using UnityEngine;

public class PowerupPickup : MonoBehaviour
{
    public enum PowerupType
    {
        Health,
        Invuln,
        KittyMagnet,
    }
}
