/*
 * Popup that grants one reward. Each Receive method opens the window, which closes itself after 2
 * seconds, swaps the single icon under itemRoot, and applies the reward. Exp goes to
 * ExperienceFill and healths go to UserInformation. A clothing item is picked at random from head,
 * body or legs, then shown and added to the saved UserState.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using EvvoVio.Customization;
using EvvoVio.Network;

public class RewardReceivingWindow : MonoBehaviour
{
    const float APPEAR_VELOCITY = 0.25f;
    [SerializeField] CustomizationData data;
    Coroutine closing;

    [Header("UI")]
    [SerializeField] TMP_Text rewardName;
    [SerializeField] Transform itemRoot;

    [Header("Prefabs")]
    [SerializeField] GameObject expIcon;
    [SerializeField] GameObject healthIcon;
    [SerializeField] List<GameObject> clotheIcons;

    public void ReceiveExp(int exp)
    {
        Open();

        // Only the first child is removed, which keeps a single icon under itemRoot as long as
        // each call adds exactly one.
        if (itemRoot.childCount > 0)
        {
            Destroy(itemRoot.GetChild(0).gameObject);
        }

        FindObjectOfType<ExperienceFill>().ReceiveExp(exp);
        rewardName.text = exp + " pontos de Experiência.";

        Instantiate(expIcon, itemRoot);
    }

    public void ReceiveHealths(int healths)
    {
        Open();

        if (itemRoot.childCount > 0)
        {
            Destroy(itemRoot.GetChild(0).gameObject);
        }

        FindObjectOfType<UserInformation>().ReceiveHealths(healths);
        rewardName.text = healths + " Healths.";

        Instantiate(healthIcon, itemRoot);
    }

    public void ReceiveClothe()
    {
        Open();

        if (itemRoot.childCount > 0)
        {
            Destroy(itemRoot.GetChild(0).gameObject);
        }

        rewardName.text = "Uma roupa de presente.";
        // Integer Random.Range excludes the upper bound, so rand is 0, 1 or 2, which selects head,
        // body or legs.
        int rand = UnityEngine.Random.Range(0, 3);

        Clothe clothe;
        if (rand == 0)
        {
            // rand goes into the new Clothe together with a random index into that category's
            // list, and clothe.type then picks the icon prefab from clotheIcons.
            clothe = new Clothe(UnityEngine.Random.Range(0, data.allHeadClothes.Count), rand);
            Instantiate(clotheIcons[clothe.type], itemRoot).GetComponent<Item>().SetItem(data.allHeadClothes[clothe.index]);
        }
        else if (rand == 1)
        {
            clothe = new Clothe(UnityEngine.Random.Range(0, data.allBodyClothes.Count), rand);
            Instantiate(clotheIcons[clothe.type], itemRoot).GetComponent<Item>().SetItem(data.allBodyClothes[clothe.index]);
        }
        else
        {
            clothe = new Clothe(UnityEngine.Random.Range(0, data.allLegsClothes.Count), rand);
            Instantiate(clotheIcons[clothe.type], itemRoot).GetComponent<Item>().SetItem(data.allLegsClothes[clothe.index]);
        }
        
        // The clothing item is stored only in the local UserState; this method makes no server
        // call.
        UserState state = UserState.LoadState();
        state.clothes.Add(clothe);
        state.SaveState();
    }

    public void Open()
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.DOFade(1, APPEAR_VELOCITY);
        group.interactable = true;
        group.blocksRaycasts = true;

        // A new reward restarts the wait, so an earlier one does not close it early.
        if (closing != null) StopCoroutine(closing);
        closing = StartCoroutine(CloseInSeconds(2));
    }

    public void Close()
    {
        CanvasGroup group = GetComponent<CanvasGroup>();

        group.DOFade(0, APPEAR_VELOCITY);
        group.interactable = false;
        group.blocksRaycasts = false;
    }

    IEnumerator CloseInSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Close();
    }
}
