/*
 * Builds one chat line into a single NGUI label using inline [RRGGBB] colour codes: the time in
 * green, then the name in the channel colour. For non-system channels it adds an orange VIP tag
 * and a localized "says" word. The content comes last, in the channel colour.
 */
using UnityEngine;

// 聊天单个 Cell
public class View_ChatCell : OWTableViewCell
{
	public UILabel labelContent;	// 内容

	public void configView_ChatCell(ChatChannel pChannel, string pName, string pContent, int pVipLevel, string pTime)
	{
		string timeStr = "[00FF00]" + "[" + pTime + "]";

		string nameStr = string.Format("{0}[{1}]", NounMapper.getColorStrByChannel(pChannel), pName);

		string vipStr = string.Empty;
		if (pChannel != ChatChannel.system)
		{
			vipStr = string.Format("[FF7800][VIP{0}]", pVipLevel);
		}

		string contentStr = string.Empty;
		if (pChannel != ChatChannel.system)
		{
			contentStr = "[FFFFFF]" + Localization.instance.Get("Chat_Say");
		}

		labelContent.text = timeStr + nameStr + vipStr + contentStr + "[FFFFFF]:" + NounMapper.getColorStrByChannel(pChannel) + pContent;
	}
}
