// Stand-in for the ClockStone audio toolkit (AudioController, AudioObject, ObjectPoolController): keeps what plays and the volumes, makes no sound; pooling only for preloaded prefabs.
using System.Collections.Generic;
using UnityEngine;

public class AudioObject
{
    public string audioID { get; }
    public string category { get; }
    public bool IsPaused { get; internal set; }
    public AudioObject(string audioID, string category) { this.audioID = audioID; this.category = category; }
}

public class AudioController : MonoBehaviour
{
    public GameObject AudioObjectPrefab;
    public bool isAdditionalAudioController, UnloadAudioClipsOnDestroy;
    public string[] musicPlaylist = new string[0];
    public float Volume = 1;
    static AudioObject music;
    static bool soundMuted;
    static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

    public static AudioObject Play(string audioID) => soundMuted ? null : new AudioObject(audioID, "SFX");
    public static AudioObject PlayMusic(string audioID) => music = new AudioObject(audioID, "Music");
    /// <summary>
    /// Only the first playlist entry is started here, and nothing moves on to the next one, unlike
    /// the toolkit, which plays through the playlist.
    /// </summary>
    public static AudioObject PlayMusicPlaylist(AudioController ac) => ac != null && ac.musicPlaylist.Length > 0 ? PlayMusic(ac.musicPlaylist[0]) : null;
    /// <summary>
    /// The fade time is ignored in this stub, so the music is dropped at once, while the toolkit
    /// fades the music out over fadeOut seconds.
    /// </summary>
    public static bool StopMusic(AudioController ac, float fadeOut) { bool was = music != null; music = null; return was; }
    public static bool PauseMusic(AudioController ac, float fadeOut) => SetPaused(true);
    public static bool UnpauseMusic(float fadeIn) => SetPaused(false);
    static bool SetPaused(bool paused) { if (music == null) return false; music.IsPaused = paused; return true; }
    public static void SetVolume(AudioController ac, float volume) => ac.Volume = volume;
    public static void MuteSound(bool mute) => soundMuted = mute;
    public static void SetCategoryVolume(string name, float volume) => categoryVolumes[name] = volume;
}

public static class ObjectPoolController
{
    static readonly Dictionary<GameObject, Stack<GameObject>> pool = new Dictionary<GameObject, Stack<GameObject>>();

    public static void Preload(GameObject prefab)
    {
        var go = Object.Instantiate(prefab);
        go.SetActive(false);
        if (!pool.TryGetValue(prefab, out var s)) pool[prefab] = s = new Stack<GameObject>();
        s.Push(go);
    }

    static GameObject Take(GameObject prefab)
    {
        if (pool.TryGetValue(prefab, out var s))
            while (s.Count > 0) { var go = s.Pop(); if (go != null) return go; }
        return null;
    }

    public static GameObject Instantiate(GameObject prefab)
    {
        var go = Take(prefab);
        if (go == null) return Made(Object.Instantiate(prefab), prefab);
        go.SetActive(prefab.activeSelf);
        return go;
    }

    public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        var go = Take(prefab);
        if (go == null) return Made(Object.Instantiate(prefab, position, rotation), prefab);
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(prefab.activeSelf);
        return go;
    }

    static readonly Dictionary<GameObject, GameObject> made = new Dictionary<GameObject, GameObject>();
    static GameObject Made(GameObject go, GameObject prefab) { made[go] = prefab; return go; }
    public static void Destroy(GameObject obj)
    {
        if (!made.TryGetValue(obj, out var prefab)) { Object.Destroy(obj); return; }
        obj.SetActive(false);
        if (!pool.TryGetValue(prefab, out var s)) pool[prefab] = s = new Stack<GameObject>();
        s.Push(obj);
    }
}
