/*
 * Asset describing one food-matching level: a mask texture marking playable cells, time and move
 * limits, how many pieces of each nutrient kind must be cleared, and display settings.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "FoodCrushLevel")]
public class FoodCrushLevel : ScriptableObject {
    [Header("Rules (-1 = unlimited)")]
    public Texture2D map;
    public int timeLimit;
    public int movementLimit;

    [Header("Level Objectives")]
    [Tooltip("Azul")]
    [Range(0, 24)]
    public int vitaminas;
    [Tooltip("Verde")]
    [Range(0, 24)]
    public int fibras;
    [Tooltip("Vermelho")]
    [Range(0, 24)]
    public int proteinas;
    [Tooltip("Amarelo")]
    [Range(0, 24)]
    public int carboidratos;
    [Tooltip("Branco")]
    [Range(0, 24)]
    public int agua;
    [HideInInspector]
    public int doceGordura = 6;

    [Header("Other")]
    public string initialText;
    public FoodCrushTheme theme;
    public Color hudColor;

    /// <summary>
    /// A cell is playable only when its mask pixel equals black exactly; any other colour,
    /// near-black included, marks it unused.
    /// </summary>
    public bool GetValid(int x, int y) {
        if (map.GetPixel(x, y) == Color.black) return true;
        return false;
    }
}
