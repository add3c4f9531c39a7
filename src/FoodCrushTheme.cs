/// <summary>
/// Visual theme of a FoodCrushLevel. Only the default one exists.
/// </summary>
public enum FoodCrushTheme
{
    DEFAULT
}
