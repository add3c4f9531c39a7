/*
 * Draws experience progress on a fill image and a level label. After a gain, it carries leftover
 * experience through level-ups and then saves xp and level to the server. The bar shows progress
 * toward level nivel+1, and the label shows that next level. LevelUpLoop ends by refetching the
 * stats into MainHub.lastUserInfo, which ReceiveExp uses as its starting point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvvoVio.Network;
using DG.Tweening;
using TMPro;

public class ExperienceFill : MonoBehaviour
{
    private const float FILL_DURATION = 0.5f;
    [SerializeField] Image expFill;
    [SerializeField] TMP_Text levelText;
    public void ShowLevel(UserInfo info)
    {
        // Example: nivel 2 and xp 600 give 600 / 2250, about 0.27, with the label Nível 3.
        int expRequired = LevelUpManager.GetExperienceRequiredTo(int.Parse(info.nivel) + 1);
        expFill.fillAmount = (float) int.Parse(info.xp) / expRequired;

        if(levelText != null)
        {
            levelText.text = "Nível " + (int.Parse(info.nivel) + 1).ToString();
        }
    }

    public void ReceiveExp(int exp)
    {
        StartCoroutine(LevelUpLoop(MainHub.lastUserInfo, exp));
    }

    public IEnumerator LevelUpLoop(UserInfo info, int expReceived)
    {
        int expRequired = LevelUpManager.GetExperienceRequiredTo(int.Parse(info.nivel) + 1);
        // Total is the experience received plus the server xp.
        int currentExp = expReceived + int.Parse(info.xp);
        int currentLevel = int.Parse(info.nivel);

        expFill.DOFillAmount( (float)int.Parse(info.xp) / expRequired , 0);
        yield return new WaitForSeconds(1);
        
        // Trace: nivel 0, xp 500 and a gain of 400 give 900 against 750, so one level-up leaves
        // 150 toward 1500 and the bar ends at 0.1.
        while (currentExp > expRequired)
        {
            currentExp -= expRequired;
            currentLevel++;
            expRequired = LevelUpManager.GetExperienceRequiredTo(currentLevel + 1);
            expFill.DOFillAmount(1, FILL_DURATION);
            yield return new WaitForSeconds(1);
            if(levelText != null)
            {
                levelText.text = "Nível " + (currentLevel + 1);
            }
            expFill.DOFillAmount(0, 0);
        }
        
        expFill.DOFillAmount((float)currentExp/ expRequired ,FILL_DURATION);
        CoroutineWithData cd;
        // Each save repeats until the server returns non-empty text; xp is sent before level.
        do 
        {
            cd = new CoroutineWithData(this, API.SetXpStats(JsonUtility.ToJson(new Xp(currentExp))));
            yield return cd.coroutine;
        } while(cd.result.ToString().Length < 1);
        
        do 
        {
            cd = new CoroutineWithData(this, API.SetLevelStats(JsonUtility.ToJson(new Level(currentLevel))));
            yield return cd.coroutine;
        } while(cd.result.ToString().Length < 1);

        do
        {
            cd = new CoroutineWithData(this, API.GetAccountStats());
            yield return cd.coroutine;
        } while(cd.result.ToString().Length < 1);
        MainHub.lastUserInfo = JsonUtility.FromJson<UserInfo>(cd.result.ToString());
        print(cd.result.ToString());
    }
}
