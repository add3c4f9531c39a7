/*
 * Holds three fixed integer game ids as constants.
 */
using UnityEngine;

public class Globals : MonoBehaviour
{
    public const int SMART_CRUSH_ID = 100;
    public const int HEALTH_QUIZ_ID = 101;
    public const int PHOTOGRAPH_ID = 200;
}
