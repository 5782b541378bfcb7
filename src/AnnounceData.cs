/*
 * Announcements: the requesters send the board or notice command, and the parser turns each reply
 * into a list of board items or a list of notice strings. Entries are added in the order the reply
 * lists them.
 */
using System.Collections.Generic;

public class AnnounceBoardData {
    public List<BoardItem> boardItems;
}

public class AnnounceDataParser
{
    /// <summary>
    /// The status integer is cast straight to AnnounceStatus, so a number outside the enum's named
    /// values still produces that raw enum value.
    /// </summary>
    public static BoardItem parseBoardItem(JSONObject pJson) {
        BoardItem item = new BoardItem() {
            announceID = pJson.getInt("id"),
            title = pJson.getStr("title"),
            content = pJson.getStr("content"),
            type = pJson.getInt("type"),
            status = (AnnounceStatus)pJson.getInt("status")
        };
        return item;
    }

    public static AnnounceBoardData parseAnnounceBoardData(JSONObject pJson) {
        AnnounceBoardData data = new AnnounceBoardData();
        data.boardItems = new List<BoardItem>();
        // The loop reads itemsJSON.list directly, so billboardData is expected to be present as an
        // array in the reply.
        JSONObject itemsJSON = pJson.GetField("billboardData", JSONObject.Type.NULL);
        foreach (JSONObject itemJSON in itemsJSON.list) {
            data.boardItems.Add(parseBoardItem(itemJSON));
        }

        return data;
    }

    public static AnnounceNoticeData parseAnnounceNoticeData(JSONObject pJson) {
        AnnounceNoticeData data = new AnnounceNoticeData();
        data.notices = new List<string>();
        JSONObject noticesJson = pJson.GetField("noticeList", JSONObject.Type.NULL);
        foreach (JSONObject item in noticesJson.list) {
            // Each notice element is read as a plain string through the argument-free getStr.
            string announceMassages = item.getStr();
            data.notices.Add(announceMassages);
        }

        return data;
    }
}

public class AnnounceDataRequester
{
    /// <summary>
    /// Both the board and notice requests carry only the cmd field.
    /// </summary>
    public static void requestAnnounceBoardData() {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.announceBoardData);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestAnnounceNoticeData() {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.announceNoticeData);
        GameData.singleTon().sendJSON(json);
    }
}

public class AnnounceNoticeData
{
    public List<string> notices;
}

public class AnnounceSystemData
{
}
