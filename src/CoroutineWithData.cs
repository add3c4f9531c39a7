using System.Collections;
using UnityEngine;

public class CoroutineWithData
{
    public Coroutine coroutine { get; private set; }
    /// <summary>
    /// Holds the most recent value the target yielded; stays null if the target yields nothing.
    /// </summary>
    public object result;
    private IEnumerator target;

    /// <summary>
    /// Constructs a new CoroutineWithData object and immediately starts it.
    /// 
    /// Calling this method is equivalent to calling StartCoroutine.
    /// 
    /// Example:
    /// var data = new CoroutineWithData(this, SomeCoroutine());
    /// yield return data.coroutine;
    /// 
    /// </summary>
    /// <param name="owner">The MonoBehavior that will run the Coroutine.</param>
    /// <param name="target">The IEnumerator to start or StartCoroutine.</param>
    public CoroutineWithData(MonoBehaviour owner, IEnumerator target)
    {
        this.target = target;
        this.coroutine = owner.StartCoroutine(Run());
    }

    private IEnumerator Run()
    {
        // Steps the target by hand to record each value. A yielded IEnumerator is still run by
        // Unity as a nested coroutine, so result ends up as the target's final yielded value.
        while (target.MoveNext())
        {
            result = target.Current;
            yield return result;
        }
    }
}
