/*
 * Sets the ring image's fill, which runs from 0 to 1, so pass a fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIndicator : MonoBehaviour
{
    [SerializeField] Image experienceCircle;

    public void SetExperience(float percentage)
    {
        experienceCircle.fillAmount = percentage;
    }
}
