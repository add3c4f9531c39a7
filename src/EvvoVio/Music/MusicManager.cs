/*
 * Plays background audio from the AudioSource on this object and keeps it across scene loads; a
 * later duplicate destroys its own object in Start.
 */
using UnityEngine;

namespace EvvoVio.Music
{
    public class MusicManager : MonoBehaviour
    {
        void Start()
        {
            DontDestroyOnLoad(this);
            if (FindObjectsOfType<MusicManager>().Length>1)
            {
                Destroy(gameObject);
            }
        }

        public void SetState(int i)
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
