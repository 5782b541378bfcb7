/*
 * Clearing mail needs no payload and only calls callEvent. Item collection and new-mail notices
 * are parsed with MailDataParser into GameData, refresh the notification signs if a top manager
 * exists, and then call callEvent with the command id.
 */
using UnityEngine;

public class MailClearDataHandler : BaseHandler
{
    public MailClearDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        // tJsonData is never read here, so the content of this reply has no effect beyond the
        // call.
        GameData.singleTon().callEvent(tCmd);
    }
}

public class MailGetItemDataHandler : BaseHandler
{
    public MailGetItemDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().mailGetItemData = MailDataParser.parseMailGetItemData(recData);
		
		if (GameData.singleTon().currentTopMgr != null) {
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}

        GameData.singleTon().callEvent(tCmd);
    }
}

public class MailNotifyDataHandler : BaseHandler
{
    public MailNotifyDataHandler()
    {
    }

    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().mailNotifyData = MailDataParser.parseMailNotifyData(recData);
		
		if (GameData.singleTon().currentTopMgr != null) {
			GameData.singleTon().currentTopMgr.funcMgr.showNotificationSigns_YuanMen();
		}

        GameData.singleTon().callEvent(tCmd);
    }
}
