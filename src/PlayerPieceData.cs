using System.Collections.Generic;

public class PlayerPiece
{
	/// <summary>
	/// 技能的唯一ID
	/// </summary>
	public int skillID;
	/// <summary>
	/// 这个技能的碎片是否已经拥有1个及以上
	/// </summary>
	public int skillOwnCount;

	/// <summary>
	/// 碎片1的拥有数量
	/// </summary>
	public int piece1Number;

	/// <summary>
	/// 碎片2的拥有数量
	/// </summary>
	public int piece2Number;

	/// <summary>
	/// 碎片3的拥有数量
	/// </summary>
	public int piece3Number;

	/// <summary>
	/// 碎片4的拥有数量
	/// </summary>
	public int piece4Number;

	/// <summary>
	/// 碎片5的拥有数量
	/// </summary>
	public int piece5Number;

	/// <summary>
	/// 碎片6的拥有数量
	/// </summary>
	public int piece6Number;

	/// <summary>
	/// 碎片7的拥有数量
	/// </summary>
	public int piece7Number;

	/// <summary>
	/// 碎片8的拥有数量
	/// </summary>
	public int piece8Number;

}

public class PlayerPieceData
{
	public List<PlayerPiece> playerPieces;
	public PlayerPieceData ()
	{
	}

	/// <summary>
	/// 判断组成技能的碎片是否已经全部收集到
	/// </summary>
	/// <returns><c>true</c>, if skill pieces are allready, <c>false</c> otherwise.</returns>
	/// <param name="pSkillID">P skill I.</param>
	public static bool areSkillPiecesEnough(int pSkillID)
	{
		List<int> tSkillPieceIDList = PiecePrototype.getSkillPieceIDsByID (GameData.singleTon ().piecePrototype, pSkillID);
		if (tSkillPieceIDList.Count == 0) {
			return false;
		}
		PlayerPiece tPlayerPiece = PlayerPieceData.getPlayerPieceByID (GameData.singleTon ().playerPieceData, pSkillID);
		foreach (int t in tSkillPieceIDList) {
			PieceData tPieceData = PiecePrototype.getPieceDataByID (GameData.singleTon ().piecePrototype, t);
			int tOwnedCount = getPieceCountByOrder (tPlayerPiece, tPieceData.order);
			if (tOwnedCount == 0) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// 得到技能可以合成的最大个数
	/// </summary>
	/// <returns>The skill mix max count.</returns>
	/// <param name="pSkillID">P skill I.</param>
	public static int getSkillMixMaxCount(int pSkillID)
	{
		if (!areSkillPiecesEnough(pSkillID)) {
			return 0;
		}
		List<int> tSkillPieceIDList = PiecePrototype.getSkillPieceIDsByID (GameData.singleTon ().piecePrototype, pSkillID);
		PlayerPiece tPlayerPiece = PlayerPieceData.getPlayerPieceByID (GameData.singleTon ().playerPieceData, pSkillID);
		int tCount = int.MaxValue;
		foreach (int t in tSkillPieceIDList) {
			PieceData tPieceData = PiecePrototype.getPieceDataByID (GameData.singleTon ().piecePrototype, t);
			int tOwnedCount = getPieceCountByOrder (tPlayerPiece, tPieceData.order);
			if (tOwnedCount < tCount) {
				tCount = tOwnedCount;
			}
		}
		if (tCount == int.MaxValue) {
			return 0;
		} else {
			return tCount;
		}
	}

	/// <summary>
	/// 通过技能ID得到技能碎片info
	/// </summary>
	/// <returns>The player piece by I.</returns>
	/// <param name="pPlayerPieceData">P player piece data.</param>
	/// <param name="pSkillID">P skill I.</param>
	public static PlayerPiece getPlayerPieceByID(PlayerPieceData pPlayerPieceData, int pSkillID)
	{
		foreach (PlayerPiece t in pPlayerPieceData.playerPieces) {
			if (t.skillID == pSkillID) {
				return t;
			}
		}
		return new PlayerPiece ();
	}

	/// <summary>
	/// 根据关联物品的order得到像手总数量
	/// </summary>
	/// <returns>The piece count by order.</returns>
	/// <param name="tPlayerPiece">T player piece.</param>
	/// <param name="pOrder">P order.</param>
	public static int getPieceCountByOrder(PlayerPiece tPlayerPiece, int pOrder)
	{
		int value = 0;
		switch (pOrder) {
		case 1:
			value = tPlayerPiece.piece1Number;
			break;
		case 2:
			value = tPlayerPiece.piece2Number;
			break;
		case 3:
			value = tPlayerPiece.piece3Number;
			break;
		case 4:
			value = tPlayerPiece.piece4Number;
			break;
		case 5:
			value = tPlayerPiece.piece5Number;
			break;
		case 6:
			value = tPlayerPiece.piece6Number;
			break;
		case 7:
			value = tPlayerPiece.piece7Number;
			break;
		case 8:
			value = tPlayerPiece.piece8Number;
			break;
		default:
			break;
		}
		return value;
	}

	/// <summary>
	/// 对技能碎片进行排序
	/// </summary>
	public static void sort()
	{
		List<PlayerPiece> tList = GameData.singleTon ().playerPieceData.playerPieces;
		for (int i = 0; i < tList.Count; i++) {
			for (int j = 0; j < tList.Count - i - 1; j++) {
				int tQua1 = SkillPrototype.getSkillPrototype (GameData.singleTon ().skillPrototype, tList [j].skillID).quality;
				int tQua2 = SkillPrototype.getSkillPrototype (GameData.singleTon ().skillPrototype, tList [j + 1].skillID).quality;
				if (tQua1 < tQua2) {
					PlayerPiece tItem = tList [j];
					tList [j] = tList [j + 1];
					tList [j + 1] = tItem;
				} else if (tQua1 == tQua2 && tList[j].skillID < tList[j+1].skillID) {
					PlayerPiece tItem = tList [j];
					tList [j] = tList [j + 1];
					tList [j + 1] = tItem;
				}
			}
		}
		GameData.singleTon ().playerPieceData.playerPieces = tList;
	}
}
