/*
 * Runs the login screen. Login builds credentials from the fields, and LoginCoroutine sends them
 * to API.Login through CoroutineWithData, then branches on the last value yielded. On success the
 * account and login info go to preferences and MainHub loads after a second; on failure a
 * wrong-password message appears. At start, a stored login with autoLogin set is replayed at once,
 * without waiting for the form.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using TMPro;
using UnityEngine.Serialization;
using EvvoVio.Network;
using UnityEngine.Networking;
using UnityEngine.UI;

public class LoginScene : MonoBehaviour
{
    bool showTransition = true;

    [Header("User Information")]
    [SerializeField] TMP_InputField email;
    [SerializeField] TMP_InputField password;
    [SerializeField] Toggle autoLogin;

    [Header("UI")]
    [SerializeField] GameObject wrongPasswordText;

    private void Start()
    {
        Application.targetFrameRate = 60;

        Transitor.transitor.OpenTransition(0);
        wrongPasswordText.SetActive(false);

        // With nothing stored, the default has autoLogin false, so the form is shown.
        LoginInfo last = JsonUtility.FromJson<LoginInfo>(
            PlayerPrefs.GetString("lastLoginInfo", JsonUtility.ToJson(new LoginInfo("", "", false)))
        );

        if (last.autoLogin)
        {
            // On an auto login, showTransition is left false, so SucessfulLogin skips its
            // OpenTransition call.
            showTransition = false;
            StartCoroutine(LoginCoroutine(last));
        }
        else
        {
            Transitor.TransiteFrom();
        }
    }

    public void Login()
    {
        var info = new LoginInfo(email.text, password.text, autoLogin.isOn);
        StartCoroutine(LoginCoroutine(info));
    }

    IEnumerator LoginCoroutine(LoginInfo info)
    {
        var json = JsonUtility.ToJson(info);

        var coroutineWithData = new CoroutineWithData(this, API.Login(json));
        yield return coroutineWithData.coroutine;

        // API.Login's last yield is whether the token came back non-null, so result holds that
        // bool once the coroutine ends.
        if ((bool) coroutineWithData.result)
        {
            yield return SucessfulLogin(info);
        }
        else
        {
            FailedLogin(info);
        }
    }

    IEnumerator SucessfulLogin(LoginInfo li)
    { 
        PlayerPrefs.SetString("current-account", li.email);
        // Saving the whole LoginInfo, autoLogin included, is what lets Start and TolkenUpdater
        // replay this login later.
        PlayerPrefs.SetString("lastLoginInfo", JsonUtility.ToJson(li));

        if (showTransition)
        {
            Transitor.transitor.OpenTransition(0.25f);
        }

        yield return new WaitForSeconds(1);

        PlayerPrefs.SetInt("selected-section", 0);
        SceneManager.LoadSceneAsync("MainHub");
    }

    void FailedLogin(LoginInfo li)
    {
        wrongPasswordText.SetActive(true);
    }

    public void CreateAccount()
    {
        Transitor.TransiteTo("CreateAccount", 0.5f);
    }
}
