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
        if (clip == null)
        {
            return;
        }

        AudioSource.PlayClipAtPoint(clip, position, volume * MusicManager.Singleton.SoundsVolume);
    }

    public static void PlayClipAtPointModulated(AudioClip clip, Vector3 position, float minVolume, float maxVolume, float minPitch, float maxPitch)
    {
        PlayClipAtPoint(clip, position, Random.Range(minVolume, maxVolume), Random.Range(minPitch, maxPitch));
    }
}
