/*
 * Inbox window: Open fades it in, clears the old rows, and builds one MessageUI row per message
 * from a fresh state load.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class MessageListWindow : MonoBehaviour
{
    [SerializeField] CanvasGroup group;
    [SerializeField] Transform messageRoot;
    [SerializeField] GameObject messagePrefab;

    public void Open()
    {
        group.DOFade(1, 0.25f);
        group.interactable = true;
        group.blocksRaycasts = true;

        Erase();

        List<Message> messages = SystemState.LoadState().messages;
        foreach (var message in messages)
        {
            GameObject obj = Instantiate(messagePrefab, messageRoot);
            obj.GetComponent<MessageUI>().SetInfo(message);
            // Moving each new row to the front reverses the saved order, so saved A, B, C are
            // listed as C, B, A.
            obj.transform.SetAsFirstSibling();
        }
    }

    public void Close()
    {
        group.DOFade(0, 0.25f);
        group.interactable = false;
        group.blocksRaycasts = false;
    }
    
    void Erase()
    {
        for (int i = messageRoot.childCount - 1; i >= 0; i--)
        {
            Destroy(messageRoot.GetChild(i).gameObject);
        }
    }
}
