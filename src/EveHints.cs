/*
 * Asset of hint texts; LoadingScene shows one picked at random.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/Hints")]
public class EveHints : ScriptableObject
{
    public List<string> hints;
}
