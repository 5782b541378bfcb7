/*
 * Shows a tip panel with up to four tabs fed from GameData.tipmessageCheckData. SetBackSize sends
 * a JSON request whose cmd is CommandName.TipMessgae. GetString is registered for that same
 * command while the component is enabled, so it runs when the event fires. It copies the tip and
 * message text into the labels, shows as many tab buttons as ItemlistMax has entries, and opens
 * the first tab. Registration is added in OnEnable and removed in OnDisable, so an event that
 * arrives while the object is inactive is not handled here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AddMoneySrc : MonoBehaviour
{
    public UISprite BackSp;
    public UILabel TipMsg;
    public UILabel Message;
    public GameObject[] Tagobjs;
    public GameObject[] Bnts;
    private int Bntnum;
    static Dictionary<string, int> gk;
    void OnEnable()
    {
        GameData.singleTon().registerEvent(CommandName.TipMessgae, GetString);
    }

    void OnDisable()
    {
        GameData.singleTon().unregisterEvent(CommandName.TipMessgae, GetString);
    }

    /// <summary>
    /// Only sends the request; the panel is filled later by GetString when GameData raises the
    /// matching event.
    /// </summary>
    public void SetBackSize()
    {
        JSONObject tObject = new JSONObject();
        tObject.AddField("cmd", CommandName.TipMessgae);
        GameData.singleTon().sendJSON(tObject);
    }


    private void GetString()
    {
        Debug.LogWarning(GameData.singleTon().tipmessageCheckData.StrTip);
        Debug.LogWarning(GameData.singleTon().tipmessageCheckData.StrMsg);
        Debug.LogWarning(GameData.singleTon().tipmessageCheckData.ItemlistMax.Count);

        TipMsg.text = GameData.singleTon().tipmessageCheckData.StrTip;
        Message.text = GameData.singleTon().tipmessageCheckData.StrMsg;
        // The button count follows the item count: with 2 items, buttons 0 and 1 show and buttons
        // 2 and 3 hide. A count of 0 or above 4 matches no case and leaves the buttons as they
        // were.
        switch (GameData.singleTon().tipmessageCheckData.ItemlistMax.Count)
        {
            case 4:
                Bnts[0].SetActive(true);
                Bnts[1].SetActive(true);
                Bnts[2].SetActive(true);
                Bnts[3].SetActive(true);
                break;
            case 3:
                Bnts[0].SetActive(true);
                Bnts[1].SetActive(true);
                Bnts[2].SetActive(true);
                Bnts[3].SetActive(false);
                break;
            case 2:
                Bnts[0].SetActive(true);
                Bnts[1].SetActive(true);
                Bnts[2].SetActive(false);
                Bnts[3].SetActive(false);
                break;
            case 1:
                Bnts[0].SetActive(true);
                Bnts[1].SetActive(false);
                Bnts[2].SetActive(false);
                Bnts[3].SetActive(false);
                break;
        }
        Bntmsg("1");
    }
    /// <summary>
    /// Selects tab "1" to "4": activates that tab object, hides the other three and passes the
    /// matching ItemlistMax entry to its Tabscr. Any other string changes nothing.
    /// </summary>
    void Bntmsg(string _num)
    {
        switch (_num)
        {
            case "1":
                Tagobjs[0].SetActive(true);
                Tagobjs[1].SetActive(false);
                Tagobjs[2].SetActive(false);
                Tagobjs[3].SetActive(false);
                Tagobjs[0].GetComponent<Tabscr>().Setdata(GameData.singleTon().tipmessageCheckData.ItemlistMax[0]);
                break;
            case "2":
                Tagobjs[0].SetActive(false);
                Tagobjs[1].SetActive(true);
                Tagobjs[2].SetActive(false);
                Tagobjs[3].SetActive(false);
                Tagobjs[1].GetComponent<Tabscr>().Setdata(GameData.singleTon().tipmessageCheckData.ItemlistMax[1]);
                break;
            case "3":
                Tagobjs[0].SetActive(false);
                Tagobjs[1].SetActive(false);
                Tagobjs[2].SetActive(true);
                Tagobjs[3].SetActive(false);
                Tagobjs[2].GetComponent<Tabscr>().Setdata(GameData.singleTon().tipmessageCheckData.ItemlistMax[2]);
                break;
            case "4":
                Tagobjs[0].SetActive(false);
                Tagobjs[1].SetActive(false);
                Tagobjs[2].SetActive(false);
                Tagobjs[3].SetActive(true);
                Tagobjs[3].GetComponent<Tabscr>().Setdata(GameData.singleTon().tipmessageCheckData.ItemlistMax[3]);
                break;
        }
    }


}
