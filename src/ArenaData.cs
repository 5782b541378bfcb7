/*
 * Arena data: the parser builds the challenge and top-10 player lists from one reply and sorts
 * each by ascending rank with CompareArenaData. It also parses battle results and a god-check
 * record. Top-10 entries do not read win or lose streaks, so those fields keep their defaults. The
 * requesters send messages that carry only a cmd field.
 */
using System.Collections.Generic;

public class ArenaListData {
    public List<ArenaPlayer> challengeList;
    public List<ArenaPlayer> top10List;
}

public class ArenaResultData {
    public int result;
    public int rank;
    public string tip;

}

public class CheckGodData {
    public int currentContribution;
    public long recoverTime;
    public int normalCount;
    public int advancedCount;
    public int ratioCount;

}

public class ArenaDataParser
{
    /// <summary>
    /// Both lists are filled from parallel arrays in the reply; challenge entries also read the win
    /// and lose streaks.
    /// </summary>
    public static ArenaListData parseArenaListData(JSONObject pJson) {
        ArenaListData data = new ArenaListData();
        data.challengeList = new List<ArenaPlayer>();
        JSONObject clJson = pJson.GetField("challengeListData", JSONObject.Type.NULL);
        foreach (JSONObject arJson in clJson.list)
        {
            ArenaPlayer ap = new ArenaPlayer();
            ap.playerID = arJson.getLong("objId");
            ap.playerName = arJson.getStr("objName");
            ap.rank = arJson.getInt("ranking");
            ap.level = arJson.getInt("level");
            ap.iconName = arJson.getStr("avatar");
            ap.continuousWin = arJson.getInt("winStreak");
            ap.continuousLose = arJson.getInt("loseStreak");

            data.challengeList.Add(ap);

        }
        // Sorting after filling makes the order follow rank rather than the reply's order, e.g.
        // ranks 12, 5, 9 become 5, 9, 12.
        data.challengeList.Sort(CompareArenaData);
        data.top10List = new List<ArenaPlayer>();
        JSONObject top10Json = pJson.GetField("top10ListData", JSONObject.Type.NULL);
        foreach (JSONObject top10 in top10Json.list)
        {
            ArenaPlayer ap = new ArenaPlayer();
            ap.playerID = top10.getLong("objId");
            ap.playerName = top10.getStr("objName");
            ap.rank = top10.getInt("ranking");
            ap.level = top10.getInt("level");
            ap.iconName = top10.getStr("avatar");


            data.top10List.Add(ap);
        }

        data.top10List.Sort(CompareArenaData);
        return data;
    }

    public static ArenaResultData parseArenaResultData(JSONObject pJson) {
        return new ArenaResultData() {
            result = pJson.getInt("result"),
            rank = pJson.getInt("ranking"),
            tip = pJson.getStr("tip"),
        };
    }

    /// <summary>
    /// Server keys differ from field names here: jungong fills currentContribution, highCount fills
    /// advancedCount, and ratioCout fills ratioCount.
    /// </summary>
    public static CheckGodData parseCheckGodData(JSONObject pJson) {
        return new CheckGodData() {
            currentContribution = pJson.getInt("jungong"),
            recoverTime = pJson.getLong("recoverTime"),
            normalCount = pJson.getInt("normalCount"),
            advancedCount = pJson.getInt("highCount"),
            ratioCount = pJson.getInt("ratioCout")
        };
    }

    /// <summary>
    /// Gives an ascending order by rank with 0 for equal ranks. List.Sort is not stable, so players
    /// with the same rank can come out in either order.
    /// </summary>
    public static int CompareArenaData(ArenaPlayer ap1, ArenaPlayer ap2) {
        if (ap1.rank > ap2.rank) {
            return 1;
        }
        else if (ap1.rank == ap2.rank) {
            return 0;
        }
        else {
            return -1;
        }
    }

}
/// <summary>
/// Each request sends only its command name; the result and god-check requests take no parameters.
/// </summary>
public class ArenaDataRequester
{
    public static void requestArenaListData() {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.arenaListData);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestArenaResultData() {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.arenaResultData);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestCheckGodData() {
        JSONObject json = new JSONObject();
        json.AddField("cmd", CommandName.checkGodData);
        GameData.singleTon().sendJSON(json);
    }
}

public class WorshipGodData
{
}
