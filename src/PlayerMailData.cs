using System.Collections.Generic;

public class PlayerMailData
{
	public List<PlayerMail> playerMails;
	public PlayerMailData ()
	{
	}

	/// <summary>
	/// 根据邮件ID查找玩家邮件
	/// </summary>
	/// <returns>The player mail by I.</returns>
	/// <param name="pMailID">P mail I.</param>
	public static PlayerMail getPlayerMailByID(int pMailID)
	{
		foreach (PlayerMail t in GameData.singleTon().playerMailData.playerMails) {
			if (t.mailID == pMailID) {
				return t;
			}
		}
		return default(PlayerMail);
	}

	/// <summary>
	/// 更新邮件数据
	/// </summary>
	/// <param name="pPlayerMailData">P player mail data.</param>
	/// <param name="pPlayerMail">P player mail.</param>
	public static void updatePlayerMail(ref PlayerMailData pPlayerMailData, PlayerMail pPlayerMail)
	{
		Debugger.print ("updateMail!!!!!!");
		bool isChanged = false;
		for (int i = 0, j = pPlayerMailData.playerMails.Count; i < j; i++) {
			if (pPlayerMailData.playerMails [i].mailID == pPlayerMail.mailID) {
				pPlayerMailData.playerMails [i] = pPlayerMail;
				isChanged = true;
			}
		}
		if (!isChanged) {
			pPlayerMailData.playerMails.Add (pPlayerMail);
		}
		PlayerMailData.sort ();
	}

	/// <summary>
	/// 删除邮件
	/// </summary>
	/// <param name="pPlayerMailData">P player mail data.</param>
	/// <param name="pMailID">P mail I.</param>
	public static void deletePlayerMailOfIndex(ref PlayerMailData pPlayerMailData, long pMailID)
	{
		for (int i = 0; i < pPlayerMailData.playerMails.Count; i++) {
			if (pPlayerMailData.playerMails [i].mailID == pMailID) {
				pPlayerMailData.playerMails.RemoveAt (i);
				break;
			}
		}
	}

	/// <summary>
	/// 判断是否含有未领取的有奖励的邮件
	/// 主要用于显示主界面小红点
	/// </summary>
	/// <returns><c>true</c>, if reward mail was hased, <c>false</c> otherwise.</returns>
	public static bool hasRewardMail()
	{
		foreach (PlayerMail t in GameData.singleTon().playerMailData.playerMails) {
			if (t.hasItem && !t.hasTaken) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 判断指定类型的邮件是否有未领取的奖励邮件
	/// 用于在邮件界面显示小红点
	/// </summary>
	/// <returns><c>true</c>, if reward mail of type was hased, <c>false</c> otherwise.</returns>
	/// <param name="pMailType">P mail type.</param>
	public static bool hasRewardMailOfType(int pMailType)
	{
		foreach (PlayerMail t in GameData.singleTon().playerMailData.playerMails) {
			if (t.mailType == pMailType && t.hasItem && !t.hasTaken) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 对邮件进行排列
	/// </summary>
	public static void sort()
	{
		List<PlayerMail> tList = GameData.singleTon().playerMailData.playerMails;
		for (int i = 0; i < tList.Count; i++) {
			for (int j = 0; j < tList.Count - i - 1; j++) {
				if (tList [j].mailID < tList [j + 1].mailID) {
					PlayerMail tOne = tList [j];
					tList [j] = tList [j + 1];
					tList [j + 1] = tOne;
				}
			}

		}
		if (PlayerMailData.hasRewardMail()) {
			List<PlayerMail> tTempList = new List<PlayerMail> ();
			int tIndex = 0;
			foreach (PlayerMail t in tList) {
				if (t.hasItem && !t.hasTaken) {
					tTempList.Insert (tIndex, t);
					tIndex++;
				} else {
					tTempList.Add (t);
				}
			}
			tList = tTempList;
		}
		GameData.singleTon().playerMailData.playerMails = tList;
	}
}
