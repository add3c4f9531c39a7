using EvvoVio.Music;
using TMPro;
using UnityEngine;

public class VolumeManager : MonoBehaviour
{
    public MusicType type;

    public void Start()
    {
        var ss = SystemState.LoadState();

        if (type == MusicType.MUSIC)
        {
            SetVolume(ss.musicVolume, type);
        }
        else
        {
            // Sfx is halved before SetVolume divides by 10: a stored 2 plays at 0.1, while music
            // 5 plays at 0.5.
            SetVolume((float)ss.sfxVolume / 2, type);
        }
    }
    public void SetVolume(float volume, MusicType type)
    {
        if (this.type == type)
        {
            GetComponent<AudioSource>().volume = volume / 10;
        }
    }
}
