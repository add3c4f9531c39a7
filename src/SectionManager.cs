using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one hub section at a time and remembers the last one in PlayerPrefs.
/// </summary>
public class SectionManager : MonoBehaviour
{
    const string SELECTED_SECTION_KEY = "selected-section";

    /// <summary>
    /// False while a window is open or an upload runs; the section buttons do nothing then.
    /// </summary>
    public static bool canChangeSection = true;

    /// <summary>
    /// Indexed by the section buttons: 0 YouSection, 1 MapSection, 2 OptionsSection.
    /// </summary>
    [SerializeField] private List<Section> sections;

    /// <summary>
    /// Opens the section saved by the last ChangeSection (the first one on a first start).
    /// </summary>
    public void Initialize()
    {
        int index = Mathf.Clamp(PlayerPrefs.GetInt(SELECTED_SECTION_KEY, 0), 0, sections.Count - 1);
        Open(index);
    }

    public void ChangeSection(int index)
    {
        if (!canChangeSection)
        {
            return;
        }

        Open(index);
        PlayerPrefs.SetInt(SELECTED_SECTION_KEY, index);
    }

    /// <summary>
    /// Hides every other section before showing the chosen one.
    /// </summary>
    private void Open(int index)
    {
        for (int i = 0; i < sections.Count; i++)
        {
            if (i != index)
            {
                sections[i].Hide();
            }
        }

        sections[index].Show();
    }
}
