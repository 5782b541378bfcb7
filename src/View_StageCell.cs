/*
 * Draws one stage cell in either a locked state or a full state with boss icon, star count and
 * stage-type badge. The chosen highlight starts off in both states and is switched by setChoosed.
 * The choose handler raises chooseEvent with the cell's mIndex; the fight handler raises
 * fightEvent without arguments.
 */
using UnityEngine;

public class View_StageCell : OWTableViewCell{

    public UISprite spriteBossIcon;
    public GameObject[] stars;
    public GameObject bossSign;
    public GameObject eliteSign;
    public GameObject stageInformationSign;
    public GameObject choosedSign;
    public GameObject lockSign;

    /// <summary>
    /// The no-argument form draws a locked stage: information hidden, lock shown.
    /// </summary>
    public void configView_StageCell(){


        this.stageInformationSign.SetActive(false);
        this.choosedSign.SetActive(false);
        this.lockSign.SetActive(true);
    }

    public void configView_StageCell(string pStageName, string pBossIcon, int pStarLevel, StageType pStageType){

        this.stageInformationSign.SetActive(true);
        this.choosedSign.SetActive(false);
        this.lockSign.SetActive(false);

        this.spriteBossIcon.atlas = ResourceLoader.loadAtlasByItemType(ItemType.hero);
        this.spriteBossIcon.spriteName = pBossIcon;

        // Only the first three stars are touched, so stars needs at least three entries. A star
        // level of 2 shows stars 0 and 1 and hides star 2; levels above 3 show all three, and 0 or
        // less shows none.
        for(int i = 0; i < 3; i++){
            this.stars[i].SetActive(false);
            if(i < pStarLevel){
                this.stars[i].SetActive(true);
            }
        }

        // Both badges are cleared first so a reused cell drops its old badge; stage types other
        // than boss and elite show neither.
        this.bossSign.SetActive(false);
        this.eliteSign.SetActive(false);
        if(pStageType == StageType.boss){
            this.bossSign.SetActive(true);
        }else if (pStageType == StageType.elite){
            this.eliteSign.SetActive(true);
        }
    }

    public void setChoosed(bool pChoosed){
        if(pChoosed){
            this.choosedSign.SetActive(true);
        }else{
            this.choosedSign.SetActive(false);
        }
    }

    public event EventWithInt chooseEvent;
    private void choose(){
        if(this.chooseEvent != null){
            this.chooseEvent(this.mIndex);
        }
    }

    public event EventWithNoArgs fightEvent;
    private void fight(){
        if(this.fightEvent != null){
            this.fightEvent();
        }
    }
}
