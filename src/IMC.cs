using TMPro;
using UnityEngine;

/// <summary>
/// Shows the user's body mass index from the last stats read by MainHub.
/// </summary>
public class IMC : MonoBehaviour
{
    [SerializeField] private TMP_Text imcText;

    /// <summary>
    /// MainHub.lastUserInfo must already be read; the value is shown with one decimal.
    /// </summary>
    public void UpdateValue()
    {
        imcText.text = MainHub.lastUserInfo.IMC.ToString("0.0");
    }
}
