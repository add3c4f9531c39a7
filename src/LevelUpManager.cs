/*
 * Required experience is 750 times the level, clamped to 750..3500; for example, level 3 needs
 * 2250.
 */
using UnityEngine;

public class LevelUpManager : MonoBehaviour
{
    const float MIN_VALUE = 750f;
    const float MAX_VALUE = 3500f;
    public static int GetExperienceRequiredTo(int levelDesired)
    {
        return (int)Mathf.Clamp(MIN_VALUE*levelDesired, MIN_VALUE, MAX_VALUE);
    }
}
