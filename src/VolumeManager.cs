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
            // Sfx is halved before SetVolume divides by 10: a stored 1 plays at 0.05, while music
            // 3 plays at 0.3.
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
