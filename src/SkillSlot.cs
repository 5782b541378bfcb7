/*
 * Shows one skill in a slot, working like EquipmentSlot without a refine mark. A fill method
 * clears the slot, shows the icon and level background, takes the icon from the skill prototype
 * and writes the level. clickSlot reports the slot's index to listeners.
 */
using UnityEngine;

public class SkillSlot : MonoBehaviour {
	
	public UISprite skillIconSprite;
	public UILabel skillNameLabel;
	public UILabel skillLevelLabel;
	public GameObject skillLevelBack;
	public GameObject choosedSign;
	
	public int index;
	/// <summary>
	/// Starts at -1, so an unfilled slot already counts as empty; clearData sets it back to -1.
	/// </summary>
	[HideInInspector] public long skillIndex = -1;
	public string defaltSpriteName;
    public TopPlayerSKill topSkill;
	public event EventWithInt clickSlotEvent;
	

	
	public void fillSkill(PlayerSkill pPlayerSkill){
		clearData();
		skillLevelBack.SetActive(true);
		skillIconSprite.gameObject.SetActive(true);
		skillIndex = pPlayerSkill.skillIndex;
		SkillData _skill = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, pPlayerSkill.skillID);
		skillIconSprite.atlas = ResourceLoader.loadAtlasByItemType(ItemType.skill);
		skillIconSprite.spriteName = _skill.iconName;
		skillIconSprite.transform.localScale = new Vector3(80,80,1);
		skillLevelLabel.text = pPlayerSkill.skillLevel.ToString();
	}
	
	public void fillSkillByTopSkill(TopPlayerSKill pTopSkill){
		clearData();
		skillLevelBack.SetActive(true);
		skillIconSprite.gameObject.SetActive(true);
		// Holds the skill ID here, not an item index; View_HeroCheck casts it to int to look the
		// skill up again on click.
		skillIndex = pTopSkill.skillID;
        topSkill = pTopSkill;
		SkillData _skill = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, pTopSkill.skillID);
		skillIconSprite.atlas = ResourceLoader.loadAtlasByItemType(ItemType.skill);
		skillIconSprite.spriteName = _skill.iconName;
		skillIconSprite.transform.localScale = new Vector3(80,80,1);
		skillLevelLabel.text = pTopSkill.skillLevel.ToString();
	}
	
	public void setChoosed(bool pChoosed){
		choosedSign.SetActive(pChoosed);
	}
	
	public void clearData(){
		skillLevelBack.SetActive(false);
		skillIconSprite.gameObject.SetActive(false);
		skillLevelLabel.text = string.Empty;
		skillIndex = -1;
		setChoosed(false);
	}
	
	void clickSlot(){
		if(clickSlotEvent != null){
            Debugger.print("clickSlot | skill");

			clickSlotEvent(index);			
		}
	}
	
}
