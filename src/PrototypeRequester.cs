/*
 * Builds small JSON requests and passes them to the GameData singleton. One request reports the
 * cached version, one asks for a single table by command number, and one replays a payload stored
 * in PlayerPrefs through the receive path.
 */
using UnityEngine;

public class PrototypeRequester {

    /// <summary>
    /// 版本号对比
    /// </summary>
    /// <param name="pOldVersion">P old version.</param>
    public static void requestPrototypeVersionData(long pOldVersion) {
        JSONObject requestData = new JSONObject();

        requestData.AddField("cmd", CommandName.prototypeVersionData);
        requestData.AddField("prototypesVersion", pOldVersion);

        GameData.singleTon().sendJSON(requestData);
    }

    /// <summary>
    /// 根据指令获取对应原型
    /// </summary>
    /// <param name="pCmd">P cmd.</param>
    public static void requestPrototypeByCommand(int pCmd) {
        JSONObject request = new JSONObject();
        request.AddField("cmd", pCmd);

        GameData.singleTon().sendJSON(request);
    }

    public static void requestPrototypeFromLocal(int pCmd) {
        // The key is the shared prefix plus the command number, e.g. command 5 reads
        // "Prototype_5".
        string local_prototype_string = PlayerPrefs.GetString(PrototypeParser.prototypeKeyPrefix + pCmd);
        GameData.singleTon().receiveJSON(local_prototype_string);
    }
}
