/*
 * One quiz screen that fades its CanvasGroup and scales each direct child in or out with staggered
 * tweens, switching input on or off along with the fade.
 */
using DG.Tweening;
using UnityEngine;

namespace EvvoVio.Games.HealthQuiz
{
    public class QuizPhase : MonoBehaviour
    {
        [SerializeField]private float appearSpeed;

        public void Initialize()
        {
            GetComponent<CanvasGroup>().DOFade(0, 0);
            for (int i = 0;i< this.transform.childCount;i++)
            {
                this.transform.GetChild(i).transform.DOScale(0,0);
            }
            GetComponent<CanvasGroup>().interactable = false;
            GetComponent<CanvasGroup>().blocksRaycasts = false;
        }

        public void Appear()
        {
            GetComponent<CanvasGroup>().DOFade(1, 0.25f);
            for (int i = 0; i < this.transform.childCount; i++)
            {
                // Each later child takes a quarter of appearSpeed longer; for example, 0.4 gives
                // 0.4, 0.5 and 0.6 seconds.
                this.transform.GetChild(i).transform.DOScale(1, this.appearSpeed + i *(this.appearSpeed / 4));
            }
            // Input turns on at once, before the tweens finish.
            GetComponent<CanvasGroup>().interactable = true;
            GetComponent<CanvasGroup>().blocksRaycasts = true;
        }

        public void Disappear(float time = 0.5f)
        {
            GetComponent<CanvasGroup>().DOFade(0, time);
            for (int i = 0; i < this.transform.childCount; i++)
            {
                // With time 0, every child snaps to zero scale at once, as in Initialize.
                this.transform.GetChild(i).transform.DOScale(0, time + i * (time/ 4));
            }
            GetComponent<CanvasGroup>().interactable = false;
            GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }
}
