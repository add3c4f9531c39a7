// Stand-in for UnityEngine.Animator: Play records the state asked for.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>
        /// The state last passed to Play, or null.
        /// </summary>
        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;
    }
}
