/*
 * Fills one fight-through ranking row from a ranked player and reports clicks on it. Name,
 * prestige level, rank and the localized best-food, best-wave and days-in-rank texts are copied
 * from the player. The rank badge sprite depends on the rank and on whether the row is the local
 * player. Clicks raise clickEvent with the cell's mIndex.
 */
using UnityEngine;

public class View_FightThroughRankCell : OWTableViewCell{

    public UISprite heroIcon;
    public UILabel nameLabel;
    public UILabel levelLabel;
    public UILabel rankLabel;
    public UILabel maxFoodLabel;
    public UILabel maxWaveLabel;
    public UILabel inRankDaysLabel;
    public UISprite rankSign;

    public void configView_FightThroughRankCell(FightThroughRankPlayer pRankPlayer){

        this.nameLabel.text = pRankPlayer.nickName;
        this.levelLabel.text = "LV." + pRankPlayer.prestigeLevel;
        this.rankLabel.text = pRankPlayer.rank.ToString();
        this.maxFoodLabel.text = string.Format(Localization.instance.Get("FightThrough_RankMaxFood"), pRankPlayer.maxFood);
        this.maxWaveLabel.text = string.Format(Localization.instance.Get("FightThrough_RankMaxWave"), pRankPlayer.maxWave);
        this.inRankDaysLabel.text = string.Format(Localization.instance.Get("FightThrough_RankInRankDays"), pRankPlayer.daysInRank);

        // Ranks 1 to 10 always get the first badge, even for the local player; below that, the
        // local player's own row gets the third badge instead of the second.
        if(pRankPlayer.rank <= 10){
            this.rankSign.spriteName = "icon_paiming_yunqiu_01";
        }else{
            this.rankSign.spriteName = "icon_paiming_yunqiu_02";
            if(pRankPlayer.playerID == GameData.singleTon().playerData.playerID){
                this.rankSign.spriteName = "icon_paiming_yunqiu_03";
            }
        }

    }

    public event EventWithInt clickEvent;
    private void click(){
        if(this.clickEvent != null){
            this.clickEvent(this.mIndex);
        }
    }

}
