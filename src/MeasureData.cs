/// <summary>
/// One body measurement and the day it was taken. UserState keeps a list of these per measure,
/// at most one per day.
/// </summary>
[System.Serializable]
public class MeasureData
{
    public float value;
    public Date date;
}
