/*
 * Shows a company's request to follow the user's progress and sends the user's yes or no answer to
 * the server as JSON. SetRequest must run first, because Agree and Disagree build the answer from
 * the stored request's empresa_id. On a yes, progress in OptionsSection is reset after the reply
 * arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using EvvoVio.Network;

public class AccessRequestWindow : Window
{
    [SerializeField] private TMP_Text description;
    private AccessRequest request;
    public void SetRequest(AccessRequest request)
    {
        this.request = request;
        description.text = "A empresa " + request.nome_empresa + " gostaria de acompanhar seu desempenho. Você permite?";
    }

    public void Agree()
    {
        AccessRequestAnswer answer = new AccessRequestAnswer(request.empresa_id, true);
        StartCoroutine(SendAnswer(JsonUtility.ToJson(answer), true));
    }

    public void Disagree()
    {
        AccessRequestAnswer answer = new AccessRequestAnswer(request.empresa_id, false);
        StartCoroutine(SendAnswer(JsonUtility.ToJson(answer), false));
    }

    public IEnumerator SendAnswer(string text, bool positive = false)
    {
        CoroutineWithData cd = new CoroutineWithData(this, API.SetNotificationAnswer(text));
        // Close runs before the reply is awaited, so the window closes at once and the reply is
        // only printed.
        Close();
        yield return cd.coroutine;
        print(cd.result);
        if(positive)
        {
            FindObjectOfType<OptionsSection>().ResetProgress();
        }
    }
}
