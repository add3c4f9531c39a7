/*
 * Builds an account from the form fields and sends it to the server. On the exact success reply,
 * it saves the new account locally and returns to the login scene. A waiting window covers the
 * form during the request and then shows the raw server reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using EvvoVio.Network;

public class CreateAccountScene : MonoBehaviour
{
    [Header("Input Fields")]
    [SerializeField] TMP_InputField personName;
    [SerializeField] TMP_InputField cpf;
    [SerializeField] TMP_InputField height;
    [SerializeField] TMP_InputField weight;
    [SerializeField] TMP_InputField birthDay;
    [SerializeField] TMP_InputField birthMonth;
    [SerializeField] TMP_InputField birthYear;
    [SerializeField] TMP_InputField email;
    [SerializeField] TMP_InputField password;
    [SerializeField] private CharacterCreator characterCreator;

    public void Start()
    {
        Transitor.TransiteFrom();
        characterCreator.characterVisualization.ShowSimpleCharacter(new Character("Teste"));
        FindObjectOfType<WaitingAccountCreationWindow>().SimpleHide();
    }

    public void CreateAccount()
    {
        // int.Parse throws on empty or non-numeric height or weight, so no request starts. The
        // date is year-month-day with no zero padding; for example, 1990, 5 and 3 give 1990-5-3.
        Account account = new Account(
            personName.text,
            email.text,
            password.text,
            cpf.text,
            int.Parse(height.text),
            int.Parse(weight.text),
            birthYear.text + "-" + birthMonth.text + "-" + birthDay.text
        );

        StartCoroutine(CreateAccountCoroutine(JsonUtility.ToJson(account)));
    }

    public void BackToLogin()
    {
        Transitor.TransiteTo("Login", 0.5f);
    }

    IEnumerator CreateAccountCoroutine(string json)
    {
        FindObjectOfType<WaitingAccountCreationWindow>().Show();
        CoroutineWithData cd = new CoroutineWithData(this, API.CreateAccount(json));
        yield return cd.coroutine;
        // The hide coroutine runs on its own, keeping the reply visible for a second while the
        // result is checked below.
        StartCoroutine(FindObjectOfType<WaitingAccountCreationWindow>().Hide(cd.result.ToString()));
        print(cd.result);
        // Success is recognized only by this exact reply text; any other reply goes to Failed.
        if((string)cd.result == "[\"usuario criado com sucesso\"]")
        {
            Sucessfull();
        }
        else
        {
            Failed(cd.result.ToString());
        }
    }

    private void Sucessfull()
    {
        // The email becomes the current account and the creator's character is saved as the user
        // state.
        PlayerPrefs.SetString("current-account", email.text);
        (new UserState{character = characterCreator.character}).SaveState();
        BackToLogin();
    }

    private void Failed(string s)
    {
        print("FAILED TO CREATE ACCOUNT::" + s);
    }
}
