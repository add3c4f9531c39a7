/*
 * Sends GET, POST and PUT requests as coroutines and leaves the body of the last finished request
 * in the static response field. API reads that field after yielding. Because the field is shared,
 * overlapping requests overwrite each other, so callers must read it as soon as their own request
 * ends. POST and PUT send the given string as a UTF-8 JSON body.
 */
using System.Text;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using System;

public class RestClient : MonoBehaviour
{
    public static String response;

    public static IEnumerator GetRequest(string uri)
    {
        UnityWebRequest request = UnityWebRequest.Get(uri);
        bool requestErrorOccurred = false;
        yield return request.SendWebRequest();

        // Only status 200 counts as success. On success the text is yielded, then one more frame
        // passes before response is set; on any other status response is set at once. The body is
        // stored either way, so an error reply also reaches response.
        if (request.responseCode == 200)
        {
            yield return request.downloadHandler.text;
        }
        else
        {
            requestErrorOccurred = true;
        }
           

        if (!requestErrorOccurred)
        {
            yield return null;
        }
        response = request.downloadHandler.text;
    }

    public static IEnumerator PostRequest(string url, string bodyJsonString)
    {
        UnityWebRequest request = new UnityWebRequest(url, "POST");
        byte[] bodyRaw = new UTF8Encoding().GetBytes(bodyJsonString);
        request.uploadHandler = new UploadHandlerRaw(bodyRaw);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();
        // There is no status check here, so response holds whatever body arrived.
        response = request.downloadHandler.text;
    }
    public static IEnumerator PutRequest(string url, string bodyJsonString)
    {
        UnityWebRequest request = new UnityWebRequest(url, "PUT");
        byte[] bodyRaw = new UTF8Encoding().GetBytes(bodyJsonString);
        request.uploadHandler = new UploadHandlerRaw(bodyRaw);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        yield return request.SendWebRequest();
        response = request.downloadHandler.text;

    }
}
