// Stand-in for the iOS Goodies plug-in (namespace DeadMosquito.IosGoodies), which the scripts name
// in a using line only.
namespace DeadMosquito.IosGoodies
{
    public static class IGShare
    {
    }
}
