using EvvoVio.Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class API : MonoBehaviour
{
    /// <summary>
    /// Every endpoint below is this prefix plus a path.
    /// </summary>
    public static string server_address = "https://server.example/api/";

    public static string token;

    //GET PLAYER STATS
    //{ endpoint: jogador, request: encia o token: String via header->url}

    //response: JSON.String .. utilizar JsonUtility.Fromjson<Tipo de variavel> para categorizar.
    public static IEnumerator GetAccountStats()
    {
        // Authenticated calls read the token from the lastToken PlayerPrefs key, which Login
        // writes, and append it unescaped to the query string.
        string uri = server_address + "jogador" + "?token=" + PlayerPrefs.GetString("lastToken");
        yield return RestClient.GetRequest(uri);
        // Yielding RestClient.response last lets a CoroutineWithData wrapper expose the body as
        // its result; it is read right after the request because all requests share that field.
        yield return RestClient.response;
    }


    //SET PLAYER STATS
    //{ endpoint: atualiza, request: {envia o token: String via header->url + campos a serem atualisados: json}}
    public static IEnumerator SetAccountStats(string json_account_stats)
    {
        string uri = server_address + "atualiza" + "?token=" + PlayerPrefs.GetString("lastToken");
        yield return RestClient.PostRequest(uri, json_account_stats);
        yield return RestClient.response;
    }

    //SET PLAYER COIN STATS
    //{ endpoint: moeda, request: {envia o token: String via header->url + campos a serem atualizados: json}}
    public static IEnumerator SetCoinsStats(string json_coin_stats)
    {
        string uri = server_address + "moeda" + "?token=" + PlayerPrefs.GetString("lastToken");
        // Coin, xp, level and food crush updates use PUT; SetAccountStats and
        // SetNotificationAnswer use POST.
        yield return RestClient.PutRequest(uri, json_coin_stats);
        yield return RestClient.response;
    }

    //SET PLAYER XP STATS
    //{ endpoint: xp, request: {envia o token: String via header->url + campos a serem atualizados: json}}
    public static IEnumerator SetXpStats(string json_xp_stats)
    {
        string uri = server_address + "xp" + "?token=" + PlayerPrefs.GetString("lastToken");
        yield return RestClient.PutRequest(uri, json_xp_stats);
        yield return RestClient.response;
    }

    //SET PLAYER LEVEL STATS
    //{ endpoint: nivel, request: {envia o token: String via header->url + campos a serem atualizados: json}}
    public static IEnumerator SetLevelStats(string json_level_stats)
    {
        string uri = server_address + "nivel" + "?token=" + PlayerPrefs.GetString("lastToken");
        yield return RestClient.PutRequest(uri, json_level_stats);
        yield return RestClient.response;
    }


    //SET PLAYER FOOD CRUSH LEVEL STATS
    //{ endpoint: foodcrush_lvl, request: {envia o token: String via header->url + campos a serem atualizados: json}}
    public static IEnumerator SetFoodCrushLevelStats(string json_foodCrushLvl_stats)
    {
        string uri = server_address + "foodcrush_lvl" + "?token=" + PlayerPrefs.GetString("lastToken");
        yield return RestClient.PutRequest(uri, json_foodCrushLvl_stats);
        yield return RestClient.response;

    }
    //GET PLAYER NAME
    //{ endpoint: jogador/nome, request: envia o token: String via header->url}

    //response: JSON.String .. utilizar JsonUtility.Fromjson<Tipo de variavel> para categorizar.
    public static IEnumerator GetName()
    {
        string uri = server_address + "jogador/nome" + "?token=" + PlayerPrefs.GetString("lastToken");
        yield return RestClient.GetRequest(uri);
        yield return RestClient.response;
    }

    public static IEnumerator CreateAccount(string json_account)
    {
        // Account creation needs no token.
        string uri = server_address + "registrar-jogador";

        yield return RestClient.PostRequest(uri, json_account);

        yield return RestClient.response;
    }

    /// <summary>
    /// Yields a bool last: true when the response parses to a non-null token. LoginScene casts the
    /// result to bool.
    /// </summary>
    public static IEnumerator Login(string json_login)
    {
        string uri = server_address + "login";

        yield return RestClient.PostRequest(uri, json_login);

        // Both the static token and lastToken are overwritten on every attempt, failed ones
        // included.
        var token = JsonUtility.FromJson<Token>(RestClient.response);
        API.token = token.token;

        PlayerPrefs.SetString("lastToken", API.token);

        yield return token.token != null;
    }

    public static IEnumerator GetNotification()
    {
        string uri = server_address + "notificacao" + "?token=" + PlayerPrefs.GetString("lastToken");
        yield return RestClient.GetRequest(uri);
        yield return RestClient.response;
    }
    public static IEnumerator SetNotificationAnswer(string json_answer)
    {
        string uri = server_address + "responde" + "?token=" + PlayerPrefs.GetString("lastToken");
        yield return RestClient.PostRequest(uri, json_answer);

        yield return RestClient.response;
    }
}
