/*
 * Plays named sound effects through the AudioSource on the same object. On start it destroys the
 * object of any MusicManager it finds in the scene.
 */
using EvvoVio.Music;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [Header("Sound Effects & Settings")]
    public List<AudioClip> soundEffects;
    AudioSource myAS;

	private void Start()
	{
        var oldMusic = FindObjectOfType<MusicManager>();

        if(oldMusic != null)
        {
            Destroy(oldMusic.gameObject);
        }

        myAS = GetComponent<AudioSource>();
    }

	public void PlayClip(string name)
    {
        foreach(AudioClip a in soundEffects)
        {
            // Null entries are skipped. If several clips share the name, each starts in turn on
            // the one source, so the last match is the one heard.
            if(a != null && a.name == name)
            {
                myAS.clip = a;
                myAS.Play();
            }
        }
    }
}
