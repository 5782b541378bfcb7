/*
 * Talks to the account server over HTTP for ServerUI: the server list and the certification. The
 * address is read from a settings file in persistentDataPath (one line, e.g. http://127.0.0.1:7070/);
 * without that file nothing is requested, so GameURLs' fixed addresses are never called and only
 * its action names are used. Requests run on a worker task; their answers wait in a queue that
 * Update hands to the game on the frame loop.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

public class HttpHandler : MonoBehaviour
{
    public static string settingsFileName = "serverurl.txt";

    public event EventWithNoArgs listEvent;
    public event EventWithInt certificationEvent;

    private string baseURL;
    private string listAction = GameURLs.serverAction;
    private static HttpClient client = new HttpClient();
    private List<System.Action> answerList = new List<System.Action>();

    public void initURLsFromFile()
    {
        baseURL = FileTool.readText(settingsFileName).Trim();
        if (baseURL.Length > 0 && !baseURL.EndsWith("/"))
        {
            baseURL += "/";
        }
    }

    public void initURLsFromSelf(bool pIsInside, bool pIsTest)
    {
        // Inside and outside both take the settings file's address; only the test flag picks other actions.
        initURLsFromFile();
        listAction = pIsTest ? GameURLs.testServerAction : GameURLs.serverAction;
    }

    public void requestList(string pUsername)
    {
        if (string.IsNullOrEmpty(baseURL))
        {
            initURLsFromFile();
        }
        send(listAction + "username=" + System.Uri.EscapeDataString(pUsername), null, listBack);
    }

    public void requestCertification(string pUsername, int pServerID, string pPath, Dictionary<string, string> pForm)
    {
        Debug.LogWarning("certification :: " + pUsername + " -> " + pServerID);
        send(pPath.TrimStart('/'), pForm, certificationBack);
    }

    void Update()
    {
        System.Action[] answers;
        lock (answerList)
        {
            answers = answerList.ToArray();
            answerList.Clear();
        }
        foreach (System.Action answer in answers)
        {
            answer();
        }
    }

    private void send(string pAction, Dictionary<string, string> pForm, System.Action<JSONObject> pBack)
    {
        if (string.IsNullOrEmpty(baseURL))
        {
            PopViewManager.showWaiting(false);
            PopViewManager.showError(true, "No account server: " + settingsFileName + " is missing in " + Application.persistentDataPath, false);
            return;
        }
        string url = baseURL + pAction;
        Debug.LogWarning("http -> " + url);
        Task.Run(async () =>
        {
            string text = null;
            try
            {
                HttpResponseMessage response = pForm == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(pForm));
                text = await response.Content.ReadAsStringAsync();
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("http failed :: " + url + " :: " + e.Message);
            }
            lock (answerList)
            {
                answerList.Add(() => handleAnswer(text, pBack));
            }
        });
    }

    private void handleAnswer(string pText, System.Action<JSONObject> pBack)
    {
        JSONObject json = new JSONObject();
        if (pText != null)
        {
            json.ParseJson(pText);
        }
        int codeState = pText == null ? -1 : json.getInt("codeState");
        if (codeState == 1 || codeState == 2)
        {
            pBack(json);
            return;
        }
        PopViewManager.showWaiting(false);
        string errorMsg = pText == null ? null : json.getStr("errorMsg");
        if (string.IsNullOrEmpty(errorMsg))
        {
            errorMsg = pText == null ? Localization.instance.Get("Login_CantLogin") : Localization.instance.Get("Error_ErrorCode") + codeState;
        }
        PopViewManager.showError(true, errorMsg, false);
    }

    private void listBack(JSONObject pJson)
    {
        GameData.singleTon().serverListData = ServerDataParser.parseServerListData(pJson);
        if (listEvent != null)
        {
            listEvent();
        }
    }

    private void certificationBack(JSONObject pJson)
    {
        int codeState = pJson.getInt("codeState");
        GameData.singleTon().serverCertificationData = ServerDataParser.parseServerCertificationData(pJson, codeState);
        if (certificationEvent != null)
        {
            certificationEvent(codeState);
        }
    }
}
