namespace EvvoVio.Customization
{
    /// <summary>
    /// The clothing slots. The values match Clothe.type: 0 head, 1 body, 2 legs.
    /// </summary>
    public enum ItemType
    {
        HEAD = 0,
        BODY = 1,
        LEGS = 2
    }
}
