using EvvoVio.Customization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The icon of a clothing item, as shown when a clothe is received as a reward.
/// </summary>
public class Item : MonoBehaviour
{
    [SerializeField] private Image image;

    /// <summary>
    /// Shows the first sprite of a head item in its colour; no sprite when it has none.
    /// </summary>
    public void SetItem(FaceWearData data)
    {
        image.sprite = data.faceWear.Count > 0 ? data.faceWear[0] : null;
        image.color = data.faceWearColor;
    }

    /// <summary>
    /// Shows the first sprite of a body or legs item in its colour.
    /// </summary>
    public void SetItem(ClotheData data)
    {
        image.sprite = data.clothe[0];
        image.color = data.clotheColor;
    }
}
