/*
 * Rotates background music. When enabled with a non-empty list, it starts a coroutine that picks a
 * random song every songDuration seconds and hands it to MusicPlayer. Recently played songs are
 * excluded from each pick. blacklistedSongs holds the newest picks first and is trimmed to
 * SongsToPlayPeforeRepeatable entries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SongChanger : GameObjectSingleton<SongChanger>
{
    [SerializeField] private List<AudioClip> songs;
    private List<AudioClip> possibleSongs;
    private List<AudioClip> blacklistedSongs;

    [SerializeField] private int SongsToPlayPeforeRepeatable = 1;
    [SerializeField] private float songDuration = 60;

    protected override void OnEnable()
    {
        base.OnEnable();
        Debug.Log("CHANGING SONGS!!!");

        if (songs == null)
            return;

        if (songs.Count == 0)
            return;

        blacklistedSongs = new List<AudioClip>();
        possibleSongs = new List<AudioClip>();
        foreach (var song in songs)
            possibleSongs.Add(song);


        StartCoroutine(ChangeSongs());
    }

    private IEnumerator ChangeSongs()
    {
        while (true)
        {
            RandomizeSong();

            yield return new WaitForSeconds(songDuration);
        }
    }

    public void RandomizeSong()
    {
        // Example: with 3 songs and the default of 1, the previous song is excluded, so the pick
        // is one of the other two.
        possibleSongs = songs.Where(t => !blacklistedSongs.Contains(t)).ToList();
        var nextSong = possibleSongs[Random.Range(0, possibleSongs.Count)];

        Debug.Log(possibleSongs.Count);
        blacklistedSongs.Insert(0, nextSong);

        while (blacklistedSongs.Count > SongsToPlayPeforeRepeatable)
            blacklistedSongs.RemoveAt(blacklistedSongs.Count - 1);


        // MusicPlayer ignores the request if this clip is already the current song.
        MusicPlayer.Instance.ChangeSong(nextSong);
    }
}
