/*
 * Plays one looping track through a single AudioSource and keeps both volumes in PlayerPrefs.
 * PlayMusic only records the target and the fade length. Update lowers the volume over the first
 * half of the fade, swaps the clip at the midpoint and raises the volume over the second half.
 * During a fade, the music volume setter saves the value but leaves the source to Update.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public enum MusicTracks
    {
        None,
        Idyllic,
    }

    public AudioSource musicSource;
    public AudioClip idyllicTrack;

    private static MusicManager singleton = null;
    public static MusicManager Singleton
    {
        get { return singleton; }
    }

    private MusicTracks curTrack = MusicTracks.None;
    private MusicTracks nextTrack = MusicTracks.None;
    private bool fading = false;
    private float fadeTime = 0f;
    private float fadeTimer = 0f;

    void Awake()
    {
        singleton = this;

        if (musicSource == null)
        {
            musicSource = gameObject.AddComponent<AudioSource>();
        }
        musicSource.loop = true;
        musicSource.volume = MusicVolume;
    }

    public float MusicVolume
    {
        get { return PlayerPrefs.GetFloat("Music Volume", 1f); }
        set
        {
            PlayerPrefs.SetFloat("Music Volume", Mathf.Clamp01(value));
            if (!fading)
            {
                musicSource.volume = MusicVolume;
            }
        }
    }

    public float SoundsVolume
    {
        get { return PlayerPrefs.GetFloat("Sounds Volume", 1f); }
        set { PlayerPrefs.SetFloat("Sounds Volume", Mathf.Clamp01(value)); }
    }

    // fades the current track out and the new one in, over fadeSeconds in all
    public void PlayMusic(MusicTracks track, float fadeSeconds)
    {
        // A request for the current track is ignored, unless a fade is running; in that case it
        // retargets the fade.
        if (track == curTrack && !fading)
        {
            return;
        }

        nextTrack = track;
        // A zero or negative length becomes one frame's time, so halfFadeTime is not zero when
        // Update divides by it.
        fadeTime = fadeSeconds > 0f ? fadeSeconds : Time.deltaTime;
        fadeTimer = 0f;
        fading = true;
    }

    void Update()
    {
        if (!fading)
        {
            return;
        }

        fadeTimer += Time.deltaTime;
        float halfFadeTime = fadeTime * 0.5f;

        if (curTrack != nextTrack)
        {
            musicSource.volume = MusicVolume * Mathf.Clamp01(1f - fadeTimer / halfFadeTime);
            // With no track playing, there is nothing to fade out, so the swap happens on the
            // first frame.
            if (fadeTimer >= halfFadeTime || curTrack == MusicTracks.None)
            {
                musicSource.Stop();
                curTrack = nextTrack;
                musicSource.clip = curTrack == MusicTracks.Idyllic ? idyllicTrack : null;
                musicSource.Play();
                // Moving the timer to the midpoint starts the fade-in at zero volume: a 2 s fade
                // rises from 1 s to 2 s.
                fadeTimer = halfFadeTime;
            }
        }
        else
        {
            musicSource.volume = MusicVolume * Mathf.Clamp01((fadeTimer - halfFadeTime) / halfFadeTime);
            if (fadeTimer >= fadeTime)
            {
                fading = false;
            }
        }
    }
}
