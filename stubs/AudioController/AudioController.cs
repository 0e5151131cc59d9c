// Stand-in for the audio toolkit's AudioController (a static API): it keeps the categories'
// volumes, the playing sounds (each for its clip's length) and the current music; it plays nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AudioCategory { public string Name; public float Volume = 1; public bool paused; }
/// <summary>
/// Every clip in this stub lasts one second, so a sound counts as playing for one second after its
/// start. The toolkit uses the real clip's length.
/// </summary>
public class AudioSubItem { public AudioClip Clip = new AudioClip { length = 1f }; }
public class AudioItem { public string Name; public List<AudioSubItem> subItems = new List<AudioSubItem> { new AudioSubItem() }; public string category = "Sound"; }
public class AudioObject { public string audioID; public Transform parent; public float volume, startTime, length; public bool paused; }

public static class AudioController
{
    static readonly Dictionary<string, AudioCategory> categories = new Dictionary<string, AudioCategory>();
    static readonly Dictionary<string, AudioItem> items = new Dictionary<string, AudioItem>();
    static readonly List<AudioObject> playing = new List<AudioObject>();
    /// <summary>The music playing now, or null.</summary>
    public static AudioObject music { get; private set; }
    public static bool musicPaused { get; private set; }

    public static AudioCategory GetCategory(string name)
    {
        AudioCategory c;
        if (!categories.TryGetValue(name, out c)) categories[name] = c = new AudioCategory { Name = name };
        return c;
    }
    public static AudioItem GetAudioItem(string audioID)
    {
        AudioItem i;
        // An ID with no entry gets a new item here: one one-second clip in the "Sound" category.
        // The toolkit's GetAudioItem returns null for an ID it does not know.
        if (!items.TryGetValue(audioID, out i)) items[audioID] = i = new AudioItem { Name = audioID };
        return i;
    }

    static void Expire() { playing.RemoveAll(o => !o.paused && Time.time >= o.startTime + o.length); }

    public static int GetPlayingAudioObjectsCount(string audioID, bool includePausedAudio)
    {
        Expire();
        return playing.Count(o => o.audioID == audioID && (includePausedAudio || !o.paused));
    }
    public static AudioObject Play(string audioID, Transform parent, float volume, float delay)
    {
        Expire();
        AudioItem item = GetAudioItem(audioID);
        var o = new AudioObject { audioID = audioID, parent = parent, volume = volume, startTime = Time.time + delay, length = item.subItems[0].Clip.length, paused = GetCategory(item.category).paused };
        playing.Add(o);
        return o;
    }
    public static bool Stop(string audioID) { return playing.RemoveAll(o => o.audioID == audioID) > 0; }
    public static bool StopSound(string audioID) { return Stop(audioID); }
    public static AudioObject PlayMusic(string audioID, Transform parent)
    {
        music = new AudioObject { audioID = audioID, parent = parent, volume = 1, startTime = Time.time };
        musicPaused = false;
        return music;
    }
    public static bool StopMusic() { bool was = music != null; music = null; return was; }
    public static void PauseMusic() { musicPaused = true; }
    public static void UnpauseMusic() { musicPaused = false; }
    public static void PauseCategory(string name) { GetCategory(name).paused = true; foreach (var o in playing) if (GetAudioItem(o.audioID).category == name) o.paused = true; }
    public static void UnpauseCategory(string name) { GetCategory(name).paused = false; foreach (var o in playing) if (GetAudioItem(o.audioID).category == name) o.paused = false; }
    public static void StopAll() { playing.Clear(); music = null; }
    public static void PauseAll() { musicPaused = true; foreach (var o in playing) o.paused = true; }
    public static void UnpauseAll() { musicPaused = false; foreach (var o in playing) o.paused = false; }
}
