using System;
using System.Collections.Generic;
using System.Globalization;
using EvvoVio.Network;
using TMPro;
using UnityEngine;

/// <summary>
/// The You section's board of body measurements. Shows the last stats read by MainHub and keeps
/// their history, one entry a day, in UserState for the graphs.
/// </summary>
public class DataBoard : MonoBehaviour
{
    [SerializeField] private TMP_Text weightText;
    [SerializeField] private TMP_Text heightText;
    [SerializeField] private TMP_Text glicemiaText;
    [SerializeField] private TMP_Text percGorduraText;
    [SerializeField] private TMP_Text percMassaMagraText;
    [SerializeField] private TMP_Text percHidratacaoText;
    [SerializeField] private TMP_Text circunfQuadrilText;
    [SerializeField] private TMP_Text circunfCinturaText;

    /// <summary>
    /// Writes every measurement of MainHub.lastUserInfo into its text and records it as today's
    /// value, replacing one already recorded today. peso and altura come as text; one that is not
    /// a number is shown but not recorded.
    /// </summary>
    public void UpdateDataUnits()
    {
        UserInfo info = MainHub.lastUserInfo;

        weightText.text = info.peso;
        heightText.text = info.altura;
        glicemiaText.text = Format(info.glicemia);
        percGorduraText.text = Format(info.perc_gordura);
        percMassaMagraText.text = Format(info.perc_mmagra);
        percHidratacaoText.text = Format(info.perc_hidratacao);
        circunfQuadrilText.text = Format(info.c_quadril);
        circunfCinturaText.text = Format(info.c_cintura);

        UserState state = UserState.LoadState();
        Date today = new Date(DateTime.Today);

        float peso;
        if (TryParse(info.peso, out peso))
        {
            Record(state.weight, peso, today);
        }

        float altura;
        if (TryParse(info.altura, out altura))
        {
            Record(state.height, altura, today);
        }

        Record(state.glicemia, info.glicemia, today);
        Record(state.percGordura, info.perc_gordura, today);
        Record(state.percMassaMagra, info.perc_mmagra, today);
        Record(state.percHidratacao, info.perc_hidratacao, today);
        Record(state.circunfQuadril, info.c_quadril, today);
        Record(state.circunfCintura, info.c_cintura, today);

        state.SaveState();
    }

    /// <summary>
    /// Keeps at most one entry a day: today's entry is overwritten, otherwise a new one is added at
    /// the end, so the list stays in date order.
    /// </summary>
    private void Record(List<MeasureData> history, float value, Date today)
    {
        for (int i = 0; i < history.Count; i++)
        {
            // Equals rather than ==, because == throws on an entry without a date.
            if (today.Equals(history[i].date))
            {
                history[i].value = value;
                return;
            }
        }

        history.Add(new MeasureData { value = value, date = today });
    }

    private string Format(float value)
    {
        return value.ToString("0.##");
    }

    private bool TryParse(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
