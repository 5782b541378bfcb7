/*
 * Sends the new-player guide requests. Each static method builds a JSON object whose "cmd" field
 * is a CommandName constant, adds any arguments and passes it to GameData.singleTon().sendJSON;
 * none of them reads a reply.
 */
using UnityEngine;

public class GuideRequester
{
	//完成cg请求
	public static void requestFnishCG()
	{
		JSONObject json = new JSONObject ();
		json.AddField ("cmd", CommandName.GuideFinishCG);
		GameData.singleTon ().sendJSON (json);
	}

	//角色创建请求
	public static void requestComfigName(string name)
	{
		JSONObject json = new JSONObject ();
		json.AddField ("cmd", CommandName.GuideComfigName);
		json.AddField("nickname",name);
		GameData.singleTon ().sendJSON (json);
	}

	//选中某角色请求
	public static void requestChooseRole(int index)
	{
		JSONObject json = new JSONObject ();
		json.AddField ("cmd", CommandName.GuideChooseRole);
		// index selects an entry in GameData.singleTon().roles, so roles must already hold at
		// least index+1 entries; that entry is sent as an integer "heroId".
		json.AddField ("heroId",((JSONObject)GameData.singleTon().roles[index]).getInt());
		GameData.singleTon ().sendJSON (json);
	}

	//英雄列表请求
	public static void requestGetRoles()
	{
		JSONObject json = new JSONObject ();
		json.AddField ("cmd", CommandName.GuideGetRoles);
		GameData.singleTon ().sendJSON (json);
	}

	//随机名字请求
	public static void requestRandomName()
	{
		JSONObject json = new JSONObject ();
		json.AddField ("cmd", CommandName.GuideGetRandomName);
		GameData.singleTon ().sendJSON (json);
	}
}
