using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Draws the history of one body measurement kept in UserState, one point a record.
/// </summary>
public class Graph : MonoBehaviour
{
    /// <summary>
    /// The name of the UserState list drawn: weight, height, glicemia, percGordura,
    /// percMassaMagra, percHidratacao, circunfQuadril or circunfCintura.
    /// </summary>
    [SerializeField] private string measure = "weight";
    [SerializeField] private GameObject pointPrefab;
    [SerializeField] private Transform pointRoot;
    [SerializeField] private TMP_Text label;
    [Tooltip("Horizontal distance between two consecutive points.")]
    [SerializeField] private float spacing = 50;
    [Tooltip("Height of the highest point above the lowest one.")]
    [SerializeField] private float height = 200;

    /// <summary>
    /// Replaces the points with one per record, left to right in order, each raised between the
    /// lowest value (at 0) and the highest (at height); all at 0 when every value is the same.
    /// The label shows the last value, and is empty when there is none.
    /// </summary>
    public void Build()
    {
        for (int i = pointRoot.childCount - 1; i >= 0; i--)
        {
            Destroy(pointRoot.GetChild(i).gameObject);
        }

        List<MeasureData> history = GetHistory(UserState.LoadState());
        if (history == null || history.Count == 0)
        {
            label.text = "";
            return;
        }

        float min = history[0].value;
        float max = history[0].value;
        foreach (var data in history)
        {
            if (data.value < min) min = data.value;
            if (data.value > max) max = data.value;
        }

        for (int i = 0; i < history.Count; i++)
        {
            float y = 0;
            if (max != min)
            {
                y = (history[i].value - min) / (max - min) * height;
            }

            GameObject point = Instantiate(pointPrefab, pointRoot);
            point.GetComponent<RectTransform>().anchoredPosition = new Vector2(i * spacing, y);
        }

        label.text = history[history.Count - 1].value.ToString("0.##");
    }

    /// <summary>
    /// The list named by measure; null for a name UserState does not have.
    /// </summary>
    private List<MeasureData> GetHistory(UserState state)
    {
        switch (measure)
        {
            case "weight": return state.weight;
            case "height": return state.height;
            case "glicemia": return state.glicemia;
            case "percGordura": return state.percGordura;
            case "percMassaMagra": return state.percMassaMagra;
            case "percHidratacao": return state.percHidratacao;
            case "circunfQuadril": return state.circunfQuadril;
            case "circunfCintura": return state.circunfCintura;
            default:
                print("Graph: unknown measure " + measure);
                return null;
        }
    }
}
