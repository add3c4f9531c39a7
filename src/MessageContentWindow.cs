/*
 * Full view of one message. Open fades the window in and fills the text, sender, send date and
 * character preview; it shows the reward controls but disables the button if the message was
 * already received. GetReward hands a single reward kind to RewardReceivingWindow. Receive then
 * marks the stored copy as received, saves it, and refreshes the list and the unread marker.
 */
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MessageContentWindow : MonoBehaviour
{
    const float APPEAR_VELOCITY = 0.25f;

    [SerializeField] TMP_Text text;
    [SerializeField] TMP_Text mailerName;
    [SerializeField] TMP_Text date;
    [SerializeField] TMP_Text rewardHeader;
    [SerializeField] Button rewardButton;

    [SerializeField] CharacterVisualization characterVisualization;

    Message message;

    public void Open(Message message)
    {
        CanvasGroup group = GetComponent<CanvasGroup>();

        group.DOFade(1, APPEAR_VELOCITY);
        group.interactable = true;
        group.blocksRaycasts = true;

        this.message = message;

        text.text = message.text;
        mailerName.text = message.mailer.characterName;
        date.text = message.sendDate.ToString();

        characterVisualization.ShowSimpleCharacter(message.mailer);

        // Re-enabled on every open because the same window instance is reused for different
        // messages.
        rewardButton.interactable = true;
        if (message.reward.IsEmpty())
        {
            rewardHeader.gameObject.SetActive(true);
            rewardButton.gameObject.SetActive(true);
        }
        else
        {
            rewardHeader.gameObject.SetActive(true);
            rewardButton.gameObject.SetActive(true);
        }

        if (message.received)
        {
            rewardButton.interactable = false;
        }
    }

    public void Close()
    {
        CanvasGroup group = GetComponent<CanvasGroup>();

        group.DOFade(0, APPEAR_VELOCITY);
        group.interactable = false;
        group.blocksRaycasts = false;
    }

    public void GetReward()
    {
        rewardButton.interactable = false;

        // Only one reward kind is granted, checked in order: exp, then healths, and anything else
        // counts as a clothing item.
        if (message.reward.exp > 0)
        {
            FindObjectOfType<RewardReceivingWindow>().ReceiveExp(message.reward.exp);
        }
        else if (message.reward.healths > 0)
        {
            FindObjectOfType<RewardReceivingWindow>().ReceiveHealths(message.reward.healths);
        }
        else
        {
            FindObjectOfType<RewardReceivingWindow>().ReceiveClothe();
        }

        Receive();
    }

    public void Receive()
    {
        SystemState state = SystemState.LoadState();

        // IndexOf searches a freshly loaded list, so Message equality decides which saved entry
        // gets marked.
        int index = state.messages.IndexOf(message);
        state.messages[index].received = true;
        state.SaveState();

        // Reopening the list rebuilds its rows, which removes this message's unread icon.
        FindObjectOfType<MessageListWindow>().Open();
        FindObjectOfType<MessageListButton>().UpdateInfo();
    }
}
