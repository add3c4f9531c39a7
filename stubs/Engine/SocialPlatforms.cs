// Stand-in for UnityEngine.SocialPlatforms.Impl, which the scripts name in a using line only.
namespace UnityEngine.SocialPlatforms.Impl
{
    public class UserProfile
    {
        public string userName { get; set; }
    }
}
