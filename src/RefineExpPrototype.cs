/*
 * Looks up refine experience per level for blue (quality 3) and purple (quality 4) equipment in
 * the singleton's table, and inverts that table to find the highest level a given amount of
 * experience reaches.
 */
using System.Collections.Generic;

/// <summary>
/// 装备攻防升级原型对应的经验，根据装备等级和装备的品质获取
/// 只有蓝色，紫色品质的装备才可
/// </summary>
public class RefineExpPrototype {

    /// <summary>
    /// 攻防升级的数据
    /// </summary>
    public List<RefineExpData> refineExpList;

    /// <summary>
    /// 根据等级和品质，取蓝色或紫色对应的经验
    /// </summary>
    public static int getRefineExpByLevelAndQuality(int pLevel, int pQuality) {
        foreach(RefineExpData data in GameData.singleTon().refineExpPrototype.refineExpList) {
            if (data.level == pLevel) {
                // A quality other than 3 or 4 matches no column, so the scan runs to the end and 0
                // is returned.
                if (pQuality == 3) { 
                    return data.blueExp;
                }
                else if (pQuality == 4){
                    return data.purpleExp;
                } 
            }
        }
        return 0;
    }

    /// <summary>
    /// 根据品质和经验值，返回可到达的等级
    /// </summary>
    /// <returns>The max reach level of exp.</returns>
    /// <param name="pQuality">P quality.</param>
    /// <param name="pExp">P exp.</param>
    public static int getMaxReachLevelOfExp(int pQuality, int pExp) { 
        int reachLevel = 0;
        bool isExist = false; 
        foreach (RefineExpData red in GameData.singleTon().refineExpPrototype.refineExpList) { 
            int red_exp = 0;
            if(pQuality == 3) {
                red_exp = red.blueExp;
            }
            else if (pQuality == 4) {
                red_exp = red.purpleExp;
            }
            // With rows at levels 1, 2, 3 needing 100, 250, 500 blue exp, 300 exp first falls
            // short at level 3; level 2 needs 250 and 300 ≥ 250, so the result is 2.
            if(pExp < red_exp) { 
                int red_1_exp = getRefineExpByLevelAndQuality(red.level - 1, pQuality);
                Debugger.print("next exp:::: " + red_exp +  "  current exp::  " + red_1_exp);
                if (pExp >= red_1_exp) { 
                    reachLevel = red.level - 1;
                    Debugger.print("next level:::: " + red.level +  "  max level::  " + reachLevel);
                    isExist = true;
                    break;
                } 
            }
        }
        // No row's threshold exceeded the experience, so the fixed level 10 is returned; for
        // qualities other than 3 or 4, every threshold is 0 and this always happens for
        // non-negative exp.
        if (!isExist) {
            return 10; 
        }
        return reachLevel;
    }
}
