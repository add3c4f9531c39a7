/*
 * Builds a pie chart from Slice values and animates it. InitializeGraph creates one filled Image
 * per slice and sums the values into total; ShowGraph then fills the slices one by one while a
 * NumberTransition counts up each slice's part of the given value. InitializeGraph must run first,
 * because slices and total are set only there.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PPizzaGraph : MonoBehaviour {
    [SerializeField] private List<Slice> fractions;
    [SerializeField] private GameObject slicePrefab;
    [SerializeField] private NumberTransition numberTransition;
    private List<Image> slices;

    private int total;
    public Coroutine coroutine;
    float TIME_BETWEEN_SLICES = 1f;
    public void Show(int value) {
        coroutine = StartCoroutine(ShowGraph(value));
    }

    public IEnumerator ShowGraph(int value = 100) {
        float taxSum = 0;
        foreach (var s in slices) s.fillAmount = 0;
        yield return new WaitForSeconds(1f);
        // Fills run from the last slice to the first, and each one ends at the running sum, so
        // images drawn later cover earlier ones. With values 1 and 3 and value 100, slice 1 fills
        // to 0.75 while counting 0 to 75, then slice 0 fills to 1 while counting 75 to 100.
        for (int i = slices.Count - 1; i >= 0; --i) {
            slices[i].DOFillAmount(taxSum, 0);
            float share = (float)fractions[i].value / total;
            taxSum += share;
            slices[i].DOFillAmount(taxSum, TIME_BETWEEN_SLICES);
            yield return numberTransition.Transite((int)(value * (taxSum - share)), (int)(value * taxSum), TIME_BETWEEN_SLICES);
        }
    }

    public void InitializeGraph(List<Slice> quant) {
        total = 0;
        slices = new List<Image>();
        fractions = quant;
        foreach (var s in fractions) {
            var obj = Instantiate(slicePrefab, transform);
            obj.GetComponent<Image>().color = s.color;
            slices.Add(obj.GetComponent<Image>());
            total += s.value;
        }
    }
}
