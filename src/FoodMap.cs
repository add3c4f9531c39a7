/*
 * Asset wrapping a mask texture; GetValid treats a cell as usable only when its pixel is exactly
 * black.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "FoodGrid")]
public class FoodMap : ScriptableObject {
    public Texture2D foodMapMask;

    public bool GetValid(int x, int y) {
        if (foodMapMask.GetPixel(x, y) == Color.black) return true;
        return false;
    }
}
