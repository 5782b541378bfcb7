using UnityEngine;
using System.Collections.Generic;

public class FightThroughDetailData {

    public bool isOpen;    // 是否当前可挑战
    public int state;      // 状态

    // 当前所获属性
    public AttributeIncrement attrIncrement;

    // 当前所处波数
    public int currentWave;
    // 当前累进粮草
    public int currentFood;
    // 最大累进粮草
    public int maxFood;

    // 今日最大波数
    public int todayMaxWave;
    // 今日累计粮草
    public int todayMaxFood;
    // 距离奖励还需挑战次数
    public int wavesLeftToReward;
    // 挑战次数
    public int challengeTimeLeft;

    // 精英武将
    public WaveNPC eliteNPC;
    // 匹配的士兵
    public WaveNPC normalNPC;

    // 局内加成
    public int initialAddition;
    // 上次最大波数
    public int lastMaxWave;
    // 上次最大累进粮草
    public int lastMaxFood;
    // 当前加成属性
    public AttributeIncrement attrAddtionIncrement;

    // 已领取奖励
    public List<RewardItem> rewards;

}
