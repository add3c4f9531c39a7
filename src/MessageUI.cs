/*
 * One inbox row: it shows the sender, a quoted preview and the send date, marks unread messages
 * with the icon, and Effect opens the full message.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MessageUI : MonoBehaviour
{
    [SerializeField] TMP_Text mailerName;
    [SerializeField] TMP_Text shortDescription;
    [SerializeField] TMP_Text date;
    [SerializeField] Image icon;

    Message message;

    public void SetInfo(Message message)
    {
        this.message = message;

        mailerName.text = message.mailer.characterName;
        // The preview takes at most the first 12 characters, so a 5-character text is quoted whole
        // but still gets the trailing dots.
        shortDescription.text = "\"" + message.text.Substring(0, Mathf.Min(12, message.text.Length)) + "...\"";
        date.text = message.sendDate.ToString();

        icon.gameObject.SetActive(!message.received);
    }

    public void Effect()
    {
        FindObjectOfType<MessageContentWindow>().Open(message);
    }
}
