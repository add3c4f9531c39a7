/*
 * When shown, jumps the scroll view to (1, 1), refreshes the data board and rebuilds every Graph
 * found in the scene. BackToTop tweens back to the same position over a quarter second.
 */
using DG.Tweening;
using EvvoVio.Network;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class YouSection : Section
{
    [SerializeField] ScrollRect scroll;
    protected override void OnShow()
    {
        scroll.normalizedPosition = new Vector2(1, 1);
        FindObjectOfType<DataBoard>().UpdateDataUnits();

        foreach(Graph g in FindObjectsOfType<Graph>())
        {
            g.Build();
        }
    }

    public void BackToTop()
    {
        scroll.DONormalizedPos(new Vector2(1, 1), .25f);
    }
}
