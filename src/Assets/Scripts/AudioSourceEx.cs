/*
 * Plays a clip once on a temporary object at the given point, with its volume multiplied by the
 * music manager's sounds volume, and destroys that object when the clip has finished. The
 * modulated form picks volume and pitch at random between the given bounds and then goes through
 * the same path.
 */
using UnityEngine;

// Plays sound effects at the player's sounds volume.
public static class AudioSourceEx
{
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
    {
        PlayClipAtPoint(clip, position, 1f, 1f);
    }

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume, float pitch)
    {
        // A missing clip plays nothing and creates no object.
        if (clip == null)
        {
            return;
        }

        GameObject soundObject = new GameObject("One shot audio");
        soundObject.transform.position = position;
        AudioSource source = soundObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume * MusicManager.Singleton.SoundsVolume;
        source.pitch = pitch;
        source.Play();
        // The lifetime is divided by pitch because a raised pitch plays faster: a 2-second clip at
        // pitch 2 is over, and destroyed, after 1 second.
        Object.Destroy(soundObject, clip.length / pitch);
    }

    public static void PlayClipAtPointModulated(AudioClip clip, Vector3 position, float minVolume, float maxVolume, float minPitch, float maxPitch)
    {
        PlayClipAtPoint(clip, position, Random.Range(minVolume, maxVolume), Random.Range(minPitch, maxPitch));
    }
}
