using UnityEngine;

/// <summary>
/// One slice of a pie graph: its share (a count) and the colour it is drawn with.
/// </summary>
[System.Serializable]
public class Slice
{
    public int value;
    public Color color;
}
