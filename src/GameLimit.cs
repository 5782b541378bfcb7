/*
 * Gates game features behind player progress. isLimitReleased maps each FunctionLimit to one of
 * two checks: a passed-stage check through PlayerStageData, or a minimum player level read from
 * the GameData singleton. getLimitMessage maps the same value to a localized string, so a caller
 * can test a gate and show the matching text when it is still closed. A value missing from a
 * switch yields false and an empty message, so both switches need a case for every enum value.
 */
using UnityEngine;

public enum FunctionLimit
{
	arena,
	treasureHunt,
	fightThrough,
	boss,
	advanture,
	skillUpgrade,
	equipmentEnhance,
	heroTrain,
	heroReincarnate,
	demand,
}

public class GameLimit 
{
	/// <summary>
	/// The first five enum values unlock once the given stage id is passed. The other five compare
	/// playerLevel with an inclusive minimum, so for heroTrain a level of 8 passes and 7 does not.
	/// </summary>
	public static bool isLimitReleased(FunctionLimit pLimit)
	{
		bool isReleased = false;
		switch(pLimit)
		{
		case FunctionLimit.arena:
			isReleased = PlayerStageData.isStagePassed(208);
			break;
		case FunctionLimit.treasureHunt:
			isReleased = PlayerStageData.isStagePassed(412);
			break;
		case FunctionLimit.fightThrough:
			isReleased = PlayerStageData.isStagePassed(612);
			break;
		case FunctionLimit.boss:
			isReleased = PlayerStageData.isStagePassed(812);
			break;
		case FunctionLimit.advanture:
			isReleased = PlayerStageData.isStagePassed(1312);
			break;
		case FunctionLimit.equipmentEnhance:
			isReleased = GameData.singleTon().playerData.playerLevel >= 4;
			break;
		case FunctionLimit.skillUpgrade:
			isReleased = GameData.singleTon().playerData.playerLevel >= 7;
			break;
		case FunctionLimit.heroTrain:
			isReleased = GameData.singleTon().playerData.playerLevel >= 8;
			break;
		case FunctionLimit.heroReincarnate:
			isReleased = GameData.singleTon().playerData.playerLevel >= 25;
			break;
		case FunctionLimit.demand:
			isReleased = GameData.singleTon().playerData.playerLevel >= 10;
			break;
		}
		return isReleased;
	}

	/// <summary>
	/// Each key is looked up through Localization.instance when this is called; a value with no
	/// case returns string.Empty.
	/// </summary>
	public static string getLimitMessage(FunctionLimit pLimit)
	{
		string message = string.Empty;
		switch(pLimit)
		{
		case FunctionLimit.arena:
			message = Localization.instance.Get("GameLimit_Arena");
			break;
		case FunctionLimit.treasureHunt:
			message = Localization.instance.Get("GameLimit_TreasureHunt");
			break;
		case FunctionLimit.fightThrough:
			message = Localization.instance.Get("GameLimit_FightThrough");
			break;
		case FunctionLimit.boss:
			message = Localization.instance.Get("GameLimit_Boss");
			break;
		case FunctionLimit.advanture:
			message = Localization.instance.Get("GameLimit_Advanture");
			break;
		case FunctionLimit.equipmentEnhance:
			message = Localization.instance.Get("GameLimit_EquipmentEnhance");
			break;
		case FunctionLimit.skillUpgrade:
			message = Localization.instance.Get("GameLimit_SkillUpgrade");
			break;
		case FunctionLimit.heroTrain:
			message = Localization.instance.Get("GameLimit_HeroTrain");
			break;
		case FunctionLimit.heroReincarnate:
			message = Localization.instance.Get("GameLimit_HeroReincarnate");
			break;
		case FunctionLimit.demand:
			message = Localization.instance.Get("GameLimit_Demand");
			break;
		}
		return message;
	}
}
