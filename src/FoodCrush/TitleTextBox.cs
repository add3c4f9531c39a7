using System.Collections;
using TMPro;
using DG.Tweening;
using UnityEngine;

namespace FoodCrush
{
    /// <summary>
    /// The title over the board ("Level 1", "Fim!"). Needs a CanvasGroup on the same GameObject.
    /// </summary>
    public class TitleTextBox : MonoBehaviour
    {
        const float APPEAR_VELOCITY = 0.25f;

        [SerializeField] private TMP_Text titleText;

        /// <summary>
        /// Counts the calls, so an earlier call's hide does not cut a later text short.
        /// </summary>
        private int shown;

        /// <summary>
        /// Shows text, then hides it after seconds; a newer call replaces the text and its timer.
        /// </summary>
        public void ShowAndHide(string text, float seconds)
        {
            titleText.text = text;
            GetComponent<CanvasGroup>().DOFade(1, APPEAR_VELOCITY);
            shown++;
            StartCoroutine(HideAfter(seconds, shown));
        }

        IEnumerator HideAfter(float seconds, int call)
        {
            yield return new WaitForSeconds(seconds);
            if (call == shown)
            {
                GetComponent<CanvasGroup>().DOFade(0, APPEAR_VELOCITY);
            }
        }
    }
}
