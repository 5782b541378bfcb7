using System.Collections.Generic;

public class PiecePrototype
{
    public List<PieceData> pieces;

    /// <summary>
    /// 根据碎片ID 获取碎片原型
    /// </summary>
    /// <returns>The piece data by I.</returns>
    /// <param name="tPiecePrototype">T piece prototype.</param>
    /// <param name="pPieceID">P piece I.</param>
    public static PieceData getPieceDataByID(PiecePrototype tPiecePrototype, int pPieceID)
    {
        foreach (PieceData data in tPiecePrototype.pieces)
        {
            if (data.pieceID == pPieceID)
            {
                return data;
            }
        }
        return new PieceData();
    }

    /// <summary>
    /// 根据技能ID获取技能碎片
    /// </summary>
    /// <returns>The skill piece IDs.</returns>
    /// <param name="tPiecePrototype">T piece prototype.</param>
    /// <param name="pSkillID">P skill I.</param>
    public static List<int> getSkillPieceIDsByID(PiecePrototype tPiecePrototype, int pSkillID)
    {
        List<int> skillPieces = new List<int>();
        foreach (PieceData data in tPiecePrototype.pieces){
            if (data.skillID == pSkillID) 
            {
                skillPieces.Add(data.pieceID);
            }
        }
        return skillPieces;
    }


    
}
