/*
 * Shared result shape for stage, arena, fight-through and boss battles. isVictory holds the raw
 * integer, and parsers treat 1 as a win. The boss parser leaves most scalar fields and result
 * unset.
 */
using System.Collections.Generic;

public class BattleStageDetailData
{
    public int mapID;

    public string startConversation;
    public string endConversation;
    public int isVictory;
    public int heroMorale;
    public int enemyMorale;
    public string heroName;
    public string enemyName;
    public int firstChance;

    //heros
    public List<BattleCharacter> heros;

    //enemys
    public List<BattleCharacter> enemys;

    //rounds
    public List<BattleRound> rounds;

    //result
    public BattleResult result;
}
