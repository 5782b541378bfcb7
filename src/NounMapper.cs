/*
 * Maps numeric IDs and enum values to asset, sprite, atlas, key and color strings, and formats
 * large numbers, through static lookups that share no fields. Each lookup starts from a preset or
 * default value and overwrites it when the input matches a known case, so unmatched inputs get a
 * fallback instead of failing. getModelNameByID is the only method with randomness: it draws a
 * generic model first, lets a known ID replace it, then appends a suffix chosen by its flag.
 * getColorStrByQuality and getColorByQuality encode the same five colors, one as a bracketed hex
 * tag and one as a Unity Color.
 */
using UnityEngine;

public class NounMapper {
    #region 技能
    /// <summary>
    /// Listed IDs form runs 100001–100021, 100101–100104, 100201–100203, 100301–100303,
    /// 100401–100404 and 100501–100504, each returning "Skill_" followed by the ID itself.
    /// </summary>
    public static string getSkillNameByID(int pSkillID)
    {
        // Preset to the fallback because the switch has no default, so an unlisted ID such as
        // 100022 or 100105 returns "Skill_100001".
        string tmpSkillName = "Skill_100001";
        switch (pSkillID)
        {
            // ID 100 is the only case whose result does not follow the "Skill_" plus ID pattern.
            case 100:
                tmpSkillName = "NormalAttack";
                break;
            case 100001:
                tmpSkillName = "Skill_100001";
                break;
            case 100002 :
                tmpSkillName = "Skill_100002";
                break;
            case 100003 :
                tmpSkillName = "Skill_100003";
                break;
            case 100004 :
                tmpSkillName = "Skill_100004";
                break;
            case 100005 :
                tmpSkillName = "Skill_100005";
                break;
            case 100006 :
                tmpSkillName = "Skill_100006";
                break;
            case 100007 :
                tmpSkillName = "Skill_100007";
                break;
            case 100008 :
                tmpSkillName = "Skill_100008";
                break;
            case 100009 :
                tmpSkillName = "Skill_100009";
                break;
            case 100010 :
                tmpSkillName = "Skill_100010";
                break;
            case 100011 :
                tmpSkillName = "Skill_100011";
                break;
            case 100012 :
                tmpSkillName = "Skill_100012";
                break;
            case 100013 :
                tmpSkillName = "Skill_100013";
                break;
            case 100014 :
                tmpSkillName = "Skill_100014";
                break;
            case 100015 :
                tmpSkillName = "Skill_100015";
                break;
            case 100016 :
                tmpSkillName = "Skill_100016";
                break;
            case 100017 :
                tmpSkillName = "Skill_100017";
                break;
            case 100018 :
                tmpSkillName = "Skill_100018";
                break;
            case 100019 :
                tmpSkillName = "Skill_100019";
                break;
            case 100020 :
                tmpSkillName = "Skill_100020";
                break;
            case 100021 :
                tmpSkillName = "Skill_100021";
                break;
			case 100101:
				tmpSkillName = "Skill_100101";
				break;
			case 100102:
				tmpSkillName = "Skill_100102";
				break;
			case 100103:
				tmpSkillName = "Skill_100103";
				break;
			case 100104:
				tmpSkillName = "Skill_100104";
				break;
			case 100201:
				tmpSkillName = "Skill_100201";
				break;
			case 100202:
				tmpSkillName = "Skill_100202";
				break;
			case 100203:
				tmpSkillName = "Skill_100203";
				break;
			case 100301:
				tmpSkillName = "Skill_100301";
				break;
			case 100302:
				tmpSkillName = "Skill_100302";
				break;
			case 100303:
				tmpSkillName = "Skill_100303";
				break;
			case 100401:
				tmpSkillName = "Skill_100401";
				break;
			case 100402:
				tmpSkillName = "Skill_100402";
				break;
			case 100403:
				tmpSkillName = "Skill_100403";
				break;
			case 100404:
				tmpSkillName = "Skill_100404";
				break;
			case 100501:
				tmpSkillName = "Skill_100501";
				break;
			case 100502:
				tmpSkillName = "Skill_100502";
				break;
			case 100503:
				tmpSkillName = "Skill_100503";
				break;
			case 100504:
				tmpSkillName = "Skill_100504";
				break;
            // 999999 returns the same name as the fallback, so it behaves like an unknown ID even
            // though it is listed.
            case 999999:
                tmpSkillName = "Skill_100001";
                break;
        }
        return tmpSkillName;
    }

    #endregion

    #region 模型
    /// <summary>
    /// 缺省模型
    /// </summary>
    /// <param name="pModelID"></param>
    /// <param name="pIsForBattle"></param>
    /// <returns></returns>
    public static string getModelNameByID(int pModelID,bool pIsForBattle)
    {
        // Never returned empty, because the random switch below has a case for every value from 0
        // to 11.
        string tmpModelName = string.Empty;

        // UnityEngine.Random.Range with int arguments excludes the upper bound, so this draws
        // 0–9999 and the modulo gives 0–11. Because 10000 = 12 × 833 + 4, the values 0 to 3 each
        // occur 834 times in 10000 and the values 4 to 11 occur 833 times.
        int randomPersonModelID = Random.Range(0, 10000) % 12;

        // The random pick runs on every call, even when pModelID has its own case and overwrites
        // it, so each call consumes one draw from Unity's shared random state.
        switch (randomPersonModelID)
        {
            case 0:
                tmpModelName = "MouShi_LaoNian";
                break;
            case 1:
                tmpModelName = "MouShi_QingNian";
                break;
            case 2:
                tmpModelName = "MouShi_ZhongNian";
                break;
            case 3:
                tmpModelName = "WuJiang_LaoNian";
                break;
            case 4:
                tmpModelName = "WuJiang_QingNian";
                break;
            case 5:
                tmpModelName = "WuJiang_ZhongNian";
                break;
            case 6:
                tmpModelName = "ZaBing01";
                break;
            case 7:
                tmpModelName = "ZaBing02";
                break;
            case 8:
                tmpModelName = "Enemy_Dao";
                break;
            case 9:
                tmpModelName = "Enemy_Ji";
                break;
            case 10:
                tmpModelName = "Enemy_Jian";
                break;
            case 11:
                tmpModelName = "Enemy_Qiang";
                break;
        }

        // A known ID replaces the random pick. The switch has no default, so an unlisted ID such
        // as 0, 110 or 200 keeps the random generic name and can differ from one call to the next.
        switch (pModelID)
        {
            case 1:
                tmpModelName = "LvBu";
                break;
            case 2:
                tmpModelName = "DiaoChan";
                break;
            case 3:
                tmpModelName = "CaoCao";
                break;
            case 4:
                tmpModelName = "ZhangLiao";
                break;
            case 5:
                tmpModelName = "DianWei";
                break;
            case 6:
                tmpModelName = "XuChu";
                break;
            case 7:
                tmpModelName = "XuHuang";
                break;
            case 8:
                tmpModelName = "XiaHouDun";
                break;
            case 9:
                tmpModelName = "SiMaYi";
                break;
            case 10:
                tmpModelName = "GuoJia";
                break;
            case 11:
                tmpModelName = "JiaXu";
                break;
            case 12:
                tmpModelName = "LiuBei";
                break;
            case 13:
                tmpModelName = "GuanYu";
                break;
            case 14:
                tmpModelName = "ZhaoYun";
                break;
            case 15:
                tmpModelName = "ZhangFei";
                break;
            case 16:
                tmpModelName = "HuangZhong";
                break;
            case 17:
                tmpModelName = "MaChao";
                break;
            case 18:
                tmpModelName = "JiangWei";
                break;
            case 19:
                tmpModelName = "ZhuGeLiang";
                break;
            case 20:
                tmpModelName = "PangTong";
                break;
            case 21:
                tmpModelName = "SunQuan";
                break;
            case 22:
                tmpModelName = "ZhouYu";
                break;
            case 23:
                tmpModelName = "LvMeng";
                break;
            case 24:
                tmpModelName = "SunCe";
                break;
            case 25:
                tmpModelName = "GanNing";
                break;
            case 26:
                tmpModelName = "TaiShiCi";
                break;
            case 27:
                tmpModelName = "LuXun";
                break;
            case 28:
                tmpModelName = "LuSu";
                break;
            case 29:
                tmpModelName = "SunShangXiang";
                break;
			// Label order does not affect matching; 51 sits before 30 here but is matched like any
			// other case.
			case 51:
				tmpModelName = "HuangYueYing";
				break;
			case 30:
				tmpModelName = "DongZhuo";
				break;
			case 31:
				tmpModelName = "YuanShao";
				break;
			case 32:
				tmpModelName = "MengHuo";
				break;
			case 33:
				tmpModelName = "ZhuRongFuRen";
				break;
			case 34:
				tmpModelName = "PanFeng";
				break;
			case 35:
				tmpModelName = "ZhangHe";
				break;
			case 36:
				tmpModelName = "PangDe";
				break;
			case 37:
				tmpModelName = "LeJin";
				break;
			case 38:
				tmpModelName = "YuJin";
				break;
			case 39:
				tmpModelName = "CaoPi";
				break;
			case 40:
				tmpModelName = "XunYu";
				break;
			case 41:
				tmpModelName = "ChengYu";
				break;
			case 42:
				tmpModelName = "XunYou";
				break;
			case 43:
				tmpModelName = "ZhenJi";
				break;
			case 44:
				tmpModelName = "LiaoHua";
				break;
			case 45:
				tmpModelName = "MaDai";
				break;
			case 46:
				tmpModelName = "ZhangBao";
				break;
			case 47:
				tmpModelName = "GuanPing";
				break;
			case 48:
				tmpModelName = "JiangWan";
				break;
			case 49:
				tmpModelName = "FaZheng";
				break;
			case 50:
				tmpModelName = "XuShu";
				break;
			case 52:
				tmpModelName = "WeiYan";
				break;
			case 53:
				tmpModelName = "SunJian";
				break;
			case 54:
				tmpModelName = "HuangGai";
				break;
			case 55:
				tmpModelName = "ChengPu";
				break;
			case 56:
				tmpModelName = "LingTong";
				break;
			case 57:
				tmpModelName = "ZhouTai";
				break;
			case 58:
				tmpModelName = "ZhangZhao";
				break;
			case 59:
				tmpModelName = "ZhuGeJin";
				break;
			case 60:
				tmpModelName = "XiaoQiao";
				break;
			case 61:
				tmpModelName = "DaQiao";
				break;
			case 65:
				tmpModelName = "ZhangJiao";
				break;
			case 76:
				tmpModelName = "CaoRen";
				break;
			case 77:
				tmpModelName = "XiaHouYuan";
				break;
			case 81:
				tmpModelName = "GuanXing";
				break;
			case 85:
				tmpModelName = "DingFeng";
				break;
			case 62:
				tmpModelName = "YanLiang";
				break;
			case 63:
				tmpModelName = "WenChou";
				break;
			case 64:
				tmpModelName = "ZhangLu";
				break;
			case 66:
				tmpModelName = "CaiMao";
				break;
			case 67:
				tmpModelName = "HuaXiong";
				break;
			case 68:
				tmpModelName = "GaoShun";
				break;
			case 69:
				tmpModelName = "GongSunZan";
				break;
			case 70:
				tmpModelName = "MaTeng";
				break;
			case 71:
				tmpModelName = "TianFeng";
				break;
			case 72:
				tmpModelName = "JuShou";
				break;
			case 73:
				tmpModelName = "WangYun";
				break;
			case 74:
				tmpModelName = "KongRong";
				break;
			case 75:
				tmpModelName = "LiDian";
				break;
			case 78:
				tmpModelName = "JiangGan";
				break;
			case 79:
				tmpModelName = "LiYan";
				break;
			case 80:
				tmpModelName = "YanYan";
				break;
			case 82:
				tmpModelName = "MaLiang";
				break;
			case 83:
				tmpModelName = "ZuMao";
				break;
			case 84:
				tmpModelName = "JiangQin";
				break;
			case 86:
				tmpModelName = "GuYong";
				break;
			case 87:
				tmpModelName = "YanBaiHu";
				break;
			// IDs 88 to 95, 97 to 109 and 201 to 212 reuse names from the random pool instead of
			// names of their own, so several IDs resolve to the same asset.
			case 88:
				tmpModelName = "WuJiang_LaoNian";
				break;
			case 89:
				tmpModelName = "WuJiang_ZhongNian";
				break;
			case 90:
				tmpModelName = "WuJiang_ZhongNian";
				break;
			case 91:
				tmpModelName = "WuJiang_ZhongNian";
				break;
			case 92:
				tmpModelName = "WuJiang_QingNian";
				break;
			case 93:
				tmpModelName = "WuJiang_LaoNian";
				break;
			case 94:
				tmpModelName = "MouShi_ZhongNian";
				break;
			case 95:
				tmpModelName = "MouShi_QingNian";
				break;
			case 96:
				tmpModelName = "LiuZhang";
				break;
			case 97:
				tmpModelName = "MouShi_LaoNian";
				break;
			case 98:
				tmpModelName = "WuJiang_ZhongNian";
				break;
			case 99:
				tmpModelName = "WuJiang_ZhongNian";
				break;
			case 100:
				tmpModelName = "MouShi_QingNian";
				break;
			case 101:
				tmpModelName = "MouShi_QingNian";
				break;
			case 102:
				tmpModelName = "WuJiang_QingNian";
				break;
			case 103:
				tmpModelName = "MouShi_ZhongNian";
				break;
			case 104:
				tmpModelName = "MouShi_LaoNian";
				break;
			case 105:
				tmpModelName = "MouShi_QingNian";
				break;
			case 106:
				tmpModelName = "WuJiang_ZhongNian";
				break;
			case 107:
				tmpModelName = "WuJiang_LaoNian";
				break;
			case 108:
				tmpModelName = "WuJiang_QingNian";
				break;
			case 109:
				tmpModelName = "MouShi_ZhongNian";
				break;

			case 201:
				tmpModelName = "Enemy_Dao";
				break;
			case 202:
				tmpModelName = "Enemy_Ji";
				break;
			case 203:
				tmpModelName = "Enemy_Qiang";
				break;
			case 204:
				tmpModelName = "MouShi_LaoNian";
				break;
			case 205:
				tmpModelName = "MouShi_QingNian";
				break;
			case 206:
				tmpModelName = "WuJiang_LaoNian";
				break;
			case 207:
				tmpModelName = "WuJiang_QingNian";
				break;
			case 208:
				tmpModelName = "WuJiang_ZhongNian";
				break;
			case 209:
				tmpModelName = "ZaBing01";
				break;
			case 210:
				tmpModelName = "ZaBing02";
				break;
			case 211:
				tmpModelName = "Enemy_Jian";
				break;
			case 212:
				tmpModelName = "MouShi_ZhongNian";
				break;

        }

        // The suffix goes onto whichever name survived both switches, so one ID yields two asset
        // names. For example, ID 209 gives "ZaBing01_Battle" when pIsForBattle is true and
        // "ZaBing01_Model" otherwise.
        if (pIsForBattle)
        {
            tmpModelName += "_Battle";
        }
        else
        {
            tmpModelName += "_Model";
        }

        return tmpModelName;
    }

    /// <summary>
    /// Maps boss IDs 1001 to 1004 to model names. Any other ID hits the default and gets the same
    /// name as 1002.
    /// </summary>
    public static string getBossModelNameByID(int pModelID)
    {
        string tmpModelName = string.Empty;
        switch (pModelID)
        {
            case 1001:
                tmpModelName = "QingLong";
                break;
            case 1002:
                tmpModelName = "BaiHu";
                break;
            case 1003:
                tmpModelName = "ZhuQue";
                break;
            case 1004:
                tmpModelName = "XuanWu";
                break;
            default :
                tmpModelName = "BaiHu";
                break;
        }
        // Unlike getModelNameByID there is no flag here: every result ends in "_Battle", for
        // example "BaiHu_Battle" for an unknown ID.
        tmpModelName += "_Battle";

        return tmpModelName;
    }

    /// <summary>
    /// 根据BossID获得图标
    /// </summary>
    /// <param name="pModelID"></param>
    /// <returns></returns>
    public static string getBossIconNameByID(int pModelID)
    {
        // Uses the same four IDs and the same fallback as getBossModelNameByID, so an unknown boss
        // gets the icon of 1002, "Button_Boss_2", matching the model it receives.
        string tmpIconName = string.Empty;
        switch (pModelID)
        {
            case 1001:
                tmpIconName = "Button_Boss_1";
                break;
            case 1002:
                tmpIconName = "Button_Boss_2";
                break;
            case 1003:
                tmpIconName = "Button_Boss_3";
                break;
            case 1004:
                tmpIconName = "Button_Boss_4";
                break;
            default:
                tmpIconName = "Button_Boss_2";
                break;
        }
        return tmpIconName;
    }

    #endregion

    #region 图集

    /// <summary>
    /// 通过类型获取图集名称
    /// </summary>
    /// <param name="pItemType"></param>
    /// <returns></returns>
    public static string getAtlasNameByItemType(ItemType pItemType)
    {
        // Several item types share one atlas. The default returns the same atlas as fortune,
        // consumeItem and privilege, so any ItemType without its own case resolves to
        // "ItemIconAtlas_01".
        string tmpAtlasName = string.Empty;
        switch (pItemType)
        {
            // hero and heroSoul share one atlas, and skill and piece share another, so both
            // members of a pair look up icons in the same atlas name.
            case ItemType.hero:
            case ItemType.heroSoul :
                tmpAtlasName = "HeroIconAtlas_01";
                break;
            case ItemType.equipment:
                tmpAtlasName = "EquipmentIconAtlas_01";
                break;
            case ItemType.skill:
            case ItemType.piece:
                tmpAtlasName = "SkillIconAtlas_01";
                break;
            case ItemType.fortune:
            case ItemType.consumeItem:
            case ItemType.privilege:
                tmpAtlasName = "ItemIconAtlas_01";
                break;
			case ItemType.destination:
				tmpAtlasName = "DestinationIconAtlas_01";
				break;
            case ItemType.merit:
                tmpAtlasName = "MeritIconAtlas_01";
                break;
            case ItemType.glory:
                tmpAtlasName = "GloryIconAtlas_01";
                break;
            default :
                tmpAtlasName = "ItemIconAtlas_01";
                break;

        }
        return tmpAtlasName;
    }
    #endregion

    #region 头像图片

    /// <summary>
    /// 通过国家ID获取图片名称
    /// </summary>
    /// <param name="pNationID"></param>
    /// <returns></returns>
    public static string getNationNameByID(int pNationID)
    {
        // Preset to the same name as nation 3, so any ID other than 0, 1 or 2, including
        // negatives, returns "guoji_qu"; the branch for 3 leaves the value unchanged.
        string tmpNationIconName = "guoji_qu";
        if (pNationID == 0)
        {
            tmpNationIconName = "guoji_wei";
        }
        else if (pNationID == 1)
        {
            tmpNationIconName = "guoji_shu";
        }
        else if (pNationID == 2)
        {
            tmpNationIconName = "guoji_wu";
        }
        else if (pNationID == 3)
        {
            tmpNationIconName = "guoji_qu";
        }
        return tmpNationIconName;
    }
    #endregion

    #region 技能

    /// <summary>
    /// 获取技能作用范围字符串
    /// </summary>
    /// <param name="pScopeID"></param>
    /// <returns></returns>
    public static string getSkillScopeName(int pScopeID)
    {
        // All four IDs 0 to 3 share one image, while each of 1000 to 1004 below has its own.
        if (pScopeID == 0 || pScopeID == 1 || pScopeID == 2 || pScopeID == 3)
        {
            return "pic_beidong";
        }
        if (pScopeID == 1000)
        {
            return "pic_fanwei_single";
        }
        if (pScopeID == 1001)
        {
            return "pic_fanwei_vertical";
        }
        if (pScopeID == 1002)
        {
            return "pic_fanwei_horizontal";
        }
        if (pScopeID == 1003)
        {
            return "pic_fanwei_cross";
        }
        if (pScopeID == 1004)
        {
            return "pic_fanwei_all";
        }
        // Any other scope ID, such as 4 or 1005, returns "Passive".
        return "Passive";
    }

    #endregion

    #region 装备

	/// <summary>
    /// 获取装备属性对应的图片名称
	/// </summary>
	/// <param name="pType"></param>
	/// <returns></returns>
	public static string getEquipmentValueSignByType(int pType)
	{
        // Types 0 to 3 each get a sprite name. Any other type returns string.Empty rather than a
        // fallback image.
        string tmpName = string.Empty;
        if (pType == 0)
        {
            tmpName = "buttons_gong";
        }
        else if (pType == 1)
        {
            tmpName = "buttons_fang";
        }
        else if (pType == 2)
        {
            tmpName = "button_XueLiang";
        }
        else if (pType == 3)
        {
            tmpName = "button_wuli";
        }

		return tmpName;
	}

    #endregion

    #region 任务

    /// <summary>
    /// 根据任务种类获取左边应该显示的文字格式化字符串
    /// </summary>
    /// <param name="pType"></param>
    /// <returns></returns>
    public static string getLeftStringFormatByTaskType(TaskType pType)
    {
        // Returns a key string, not formatted text. The ten listed TaskType values fall into three
        // groups, and every other value gets "Activity_TimeLeft".
        string tmpFormatKey = string.Empty ;
        switch (pType)
        {
            // The VIP-level and player-level task types share one key.
            case TaskType.dailyVipLevel:
            case TaskType.playerLevel:
                tmpFormatKey = "Activity_LevelLeft";
                break;
            // The daily and obtain variants of the green and blue equipment tasks share one key.
            case TaskType.dailyGreenEquipment:
            case TaskType.dailyBlueEquipment:
            case TaskType.obtainGreenEquipment:
            case TaskType.obtainBlueEquipment:
                tmpFormatKey = "Activity_PieceLeft";
                break;
            // The daily and obtain variants of the purple hero and purple skill tasks share one
            // key.
            case TaskType.dailyPurpleSkill:
            case TaskType.dailyPurpleHero:
            case TaskType.obtainPurpleHero:
            case TaskType.obtainPurpleSkill:
                tmpFormatKey = "Activity_NumberLeft";
                break;
            default:
                tmpFormatKey = "Activity_TimeLeft";
                break;
        }

        return tmpFormatKey;
    }

    #endregion

    #region 装备品质对应的颜色

    /// <summary>
    /// Returns a bracketed hex color tag that convertItemsToMessage prefixes to an item name.
    /// Qualities 0 to 4 each have a tag, and every other value, including negatives, gets the same
    /// tag as 0.
    /// </summary>
    public static string getColorStrByQuality(int pQuality)
    {
        // Preset to the quality-0 tag, so the quality-0 branch below leaves the value unchanged.
        string tmpString = "[FFFF00]";
        if (pQuality == 0)
        {
            tmpString = "[FFFF00]";
        }
        else if (pQuality == 1)
        {
            tmpString = "[7F7F7F]";
        }
        else if (pQuality == 2)
        {
            tmpString = "[45CE8F]";
        }
        else if (pQuality == 3)
        {
            tmpString = "[70C2F1]";
        }
        else if (pQuality == 4)
        {
            tmpString = "[A74AD2]";
        }
        return tmpString;
    }

    /// <summary>
    /// Returns the same five colors as getColorStrByQuality as a Unity Color, dividing each 0–255
    /// channel by 255 to fit Color's 0–1 range. For example, quality 2's tag 45CE8F is 69, 206,
    /// 143, which gives about (0.27, 0.81, 0.56).
    /// </summary>
    public static Color getColorByQuality(int pQuality)
    {
        float tmpDepth = 255f;
        // The three-argument Color constructor sets alpha to 1, so every result is opaque. The
        // fallback is (1, 1, 0), used for quality 0 and any out-of-range value.
        Color tmpColor = new Color(255.0f / tmpDepth, 255.0f / tmpDepth, 0/ tmpDepth);
        if (pQuality == 0)
        {
            tmpColor = new Color(255.0f / tmpDepth, 255.0f / tmpDepth, 0 / tmpDepth);
        }
        else if (pQuality == 1)
        {
            // 127/255 ≈ 0.498 on every channel, the same gray as tag 7F7F7F.
            tmpColor = new Color(127.0f / tmpDepth, 127.0f / tmpDepth, 127.0f / tmpDepth);
        }
        else if (pQuality == 2)
        {
            tmpColor = new Color(69.0f / tmpDepth, 206.0f / tmpDepth, 143.0f / tmpDepth);
        }
        else if (pQuality == 3)
        {
            tmpColor = new Color(112.0f / tmpDepth, 194.0f / tmpDepth, 241.0f / tmpDepth);
        }
        else if (pQuality == 4)
        {
            tmpColor = new Color(167.0f / tmpDepth, 74.0f / tmpDepth, 210.0f / tmpDepth);
        }
        return tmpColor;
    }

    #endregion

    #region 聊天频道对应的颜色

    /// <summary>
    /// 获取聊天频道对应的颜色
    /// </summary>
    /// <param name="pChannel"></param>
    /// <returns></returns>
    public static string getColorStrByChannel(ChatChannel pChannel)
    {
        // The system channel and any channel other than world and personal return the yellow tag.
        // World returns white FFFFFF and personal returns FF00FF.
        string tmpString = "[FFFF00]" ;
        if (pChannel == ChatChannel.system)
        {
            tmpString = "[FFFF00]";
        }
        else if (pChannel == ChatChannel.world)
        {
            tmpString = "[FFFFFF]";
        }
        else if (pChannel == ChatChannel.personal)
        {
            tmpString = "[FF00FF]";
        }
        return tmpString;
    }

    #endregion

    #region 缩写
    /// <summary>
    /// 超过8位为10000的数目，返回为缩写形式XXX万
    /// </summary>
    /// <param name="pNumber"></param>
    /// <returns></returns>
    public static string getShortNumber(int pNumber)
    {
        // The threshold is 10,000,000, the smallest eight-digit number. Integer division by 10000
        // truncates: 12,345,678 becomes 1234 and 10,009,999 becomes 1000.
        if(pNumber >= 10000000)
        {
           // The number is followed by whatever Localization.instance returns for
           // "PlayerInfor_TenThousand".
           return pNumber / 10000 + Localization.instance.Get("PlayerInfor_TenThousand");
        }else
        {
            // Values below the threshold, including all negatives, are returned in full; for
            // example, 9,999,999 stays "9999999".
            return pNumber.ToString();
        }
    }
    #endregion

}
