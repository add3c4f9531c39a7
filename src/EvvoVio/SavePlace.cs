namespace EvvoVio
{
    /// <summary>
    /// Where a photo is saved or shared to.
    /// </summary>
    public enum SavePlace
    {
        GALLERY,
        WHATSAPP,
        INSTAGRAM,
        FACEBOOK
    }
}
