/*
 * Table cell showing one skill by ID: its icon, its name coloured by quality, and whether the
 * player holds enough pieces for it. The owner toggles a selection marker, and a click reports the
 * cell's index.
 */
using UnityEngine;

public class View_PieceCell : OWTableViewCell
{
		public UISprite spriteSkillIcon;

		public UILabel labelName;

		public UISprite spriteTag;
	
		public UILabel labelState;//状态，是否集齐
	
		public GameObject choosedSign;
	
		public event EventWithInt clickEvent;
	
		public void configView_PieceCell(int pSkillID)
		{
				SkillData _skillItem=SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype,pSkillID);
				
				bool _isAllArrived= PlayerPieceData.areSkillPiecesEnough(pSkillID);
				
				spriteSkillIcon.atlas= ResourceLoader.loadAtlasByItemType(ItemType.skill);
				
				spriteSkillIcon.spriteName=_skillItem.iconName;
				
				labelName.text=_skillItem.skillName;

				labelName.color=NounMapper.getColorByQuality(_skillItem.quality);
			
				// The outline colour is derived from the name colour with a factor of 0.8, so it
				// follows the quality colour.
				labelName.effectColor=UsefulMath.getColorByFactor(labelName.color,0.8f);

				if(_isAllArrived)
				{
						labelState.text=Localization.instance.Get("TreasureHunt_Full");
					
						spriteTag.spriteName="icon_yunqiu_01";
				}
				else
				{
						labelState.text=Localization.instance.Get("TreasureHunt_Broken");
					
						spriteTag.spriteName="icon_yunqiu_02";
				}
				

				
		}
	
		public void setChoosed(bool pChoosed)
		{
				choosedSign.SetActive(pChoosed);
		}
	
		
		private void click()
		{
				// mIndex is not declared here, so it comes from OWTableViewCell; listeners learn
				// which row was clicked.
				if(clickEvent!=null)clickEvent(mIndex);
		}
	

}
