/// <summary>
/// Which saved volume a VolumeManager follows: the music one or the sound effects one.
/// </summary>
public enum MusicType
{
    MUSIC,
    SFX
}
