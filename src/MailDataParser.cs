/*
 * Reads mail replies: an unread count from "unReadCount", and the items taken from a mail, which
 * MessageDataParser.parseObtainItemMessage parses from the "itemList" field. MailClearData has no
 * fields.
 */
using UnityEngine;

public class MailClearData {}
public class MailGetItemData
{
	public ObtainItemMessage message;
}
public class MailNotifyData
{
	public int unReadCount;
}
public class MailDataParser {

	public static MailNotifyData parseMailNotifyData(JSONObject pJson)
	{
		MailNotifyData mailNotifyData = new MailNotifyData();
		mailNotifyData.unReadCount = pJson.getInt("unReadCount");
		return mailNotifyData;
	}
	public static MailGetItemData parseMailGetItemData(JSONObject pJson)
	{
		MailGetItemData mailGetItemData = new MailGetItemData();
		mailGetItemData.message = MessageDataParser.parseObtainItemMessage(pJson,"itemList");
		return mailGetItemData;
	}
}
