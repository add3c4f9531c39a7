/*
 * Has the same ShareImageOn signature as AndroidShare but an empty body, so calls have no effect.
 */
using EvvoVio;
using UnityEngine;

public class iOSShare : MonoBehaviour {
    public static void ShareImageOn(Texture2D tex, SavePlace where) {
    }
}
