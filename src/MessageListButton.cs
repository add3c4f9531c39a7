/*
 * Inbox button: UpdateInfo shows the unread icon when any message is unread, and OpenMessageList
 * opens the list window.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageListButton : MonoBehaviour
{
    [SerializeField] GameObject unreadIcon;

    public void UpdateInfo()
    {
        unreadIcon.SetActive(SystemState.HasUnreadMessage());
    }

    public void OpenMessageList()
    {
        FindObjectOfType<MessageListWindow>().Open();
    }
}
