// Stand-in for the audio toolkit (AudioController, AudioObject): keeps which audio IDs play, the current music
// and the category volumes; no sound is made.
using System.Collections.Generic;

public static class AudioController
{
    private static readonly List<AudioObject> s_Playing = new List<AudioObject>();
    private static readonly Dictionary<string, float> s_CategoryVolumes = new Dictionary<string, float>();
    private static AudioObject s_Music;

    /// <summary>Starts a sound, which plays until it is stopped; an empty ID plays nothing.</summary>
    public static AudioObject Play(string audioID)
    {
        if (string.IsNullOrEmpty(audioID))
        {
            return null;
        }
        var audio = new AudioObject(audioID);
        s_Playing.Add(audio);
        return audio;
    }

    public static AudioObject PlayMusic(string audioID)
    {
        return PlayMusic(audioID, 1f, 0f, 0f);
    }

    /// <summary>Replaces the current music.</summary>
    public static AudioObject PlayMusic(string audioID, float volume, float delay, float startTime)
    {
        // Volume, delay and startTime are ignored in this stub, unlike Audio Toolkit, which uses
        // them to play the music.
        if (s_Music != null)
        {
            s_Music.Stop();
        }
        s_Music = Play(audioID);
        return s_Music;
    }

    public static AudioObject GetCurrentMusic()
    {
        return s_Music != null && s_Music.IsPlaying() ? s_Music : null;
    }

    public static bool IsPlaying(string audioID)
    {
        return s_Playing.Exists(a => a.audioID == audioID);
    }

    public static void Stop(string audioID)
    {
        foreach (AudioObject audio in s_Playing.FindAll(a => a.audioID == audioID))
        {
            audio.Stop();
        }
    }

    public static void SetCategoryVolume(string name, float volume)
    {
        s_CategoryVolumes[name] = volume;
    }

    public static float GetCategoryVolume(string name)
    {
        return s_CategoryVolumes.TryGetValue(name, out float volume) ? volume : 1f;
    }

    internal static void Remove(AudioObject audio)
    {
        s_Playing.Remove(audio);
    }
}

/// <summary>One playing sound.</summary>
public class AudioObject
{
    private bool mPlaying = true;

    internal AudioObject(string audioID)
    {
        this.audioID = audioID;
    }

    public string audioID { get; private set; }

    public bool IsPlaying()
    {
        return mPlaying;
    }

    public void Stop()
    {
        // Here a sound ends only through Stop, unlike Audio Toolkit, where a non-looping sound
        // ends with its clip.
        mPlaying = false;
        AudioController.Remove(this);
    }
}
