/*
 * Plays music and sound effects through AudioSources added to its own object: one for music, one
 * shared by one-shots, and a pool keyed by increasing ids for sounds that can be stopped. Clips
 * are fetched by url from ResMgr's asset cache. A pooled source that is neither looping nor
 * playing is reused under a new id, so its old id stops matching anything.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : UnitySingleton<SoundManager>
{
    private AudioSource musicSource;
    private AudioSource oneShotSource;
    private Dictionary<int, AudioSource> sounds = new Dictionary<int, AudioSource>();
    private int soundId;

    private void Awake()
    {
        musicSource = gameObject.AddComponent<AudioSource>();
        oneShotSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayMusic(string url, bool loop = true)
    {
        musicSource.clip = ResMgr.Instance.GetAssetCache<AudioClip>(url);
        musicSource.loop = loop;
        musicSource.Play();
    }

    public int PlayOneShot(string url, bool loop = false)
    {
        if (loop)
        {
            return PlaySound(url, true);
        }
        oneShotSource.PlayOneShot(ResMgr.Instance.GetAssetCache<AudioClip>(url));
        // Non-looping one-shots get -1, an id no pooled source ever has, since they cannot be
        // stopped one by one.
        return -1;
    }

    public int PlaySound(string url, bool loop = false)
    {
        AudioSource source = null;
        foreach (var item in sounds)
        {
            if (!item.Value.loop && !item.Value.isPlaying)
            {
                source = item.Value;
                // Removing from the dictionary inside the foreach is only allowed because the loop
                // breaks right after.
                sounds.Remove(item.Key);
                break;
            }
        }
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
        soundId++;
        sounds.Add(soundId, source);
        source.clip = ResMgr.Instance.GetAssetCache<AudioClip>(url);
        source.loop = loop;
        source.Play();
        return soundId;
    }

    public void StopSound(int soundid)
    {
        AudioSource source;
        if (sounds.TryGetValue(soundid, out source))
        {
            source.Stop();
        }
    }

    public void StopLoopSound(int soundid)
    {
        AudioSource source;
        if (sounds.TryGetValue(soundid, out source))
        {
            source.loop = false;
            source.Stop();
        }
    }

    public void StopMusic()
    {
        musicSource.Stop();
    }

    public void StopAllSounds()
    {
        foreach (var item in sounds.Values)
        {
            item.loop = false;
            item.Stop();
        }
        oneShotSource.Stop();
    }
}
