/*
 * Pop-up for one chapter star task: it shows stars required and collected, a state sign and a
 * table of the task's reward items. From a row the player can open that item's detail or jump to
 * the hero screen. initView_StageRewardDetailList must run first: it fills obtainItems, taskID and
 * index, then calls updateState, which sets justShow before reloading the table. configCellAtIndex
 * builds each row and wires its events back to checkItem and chooseItem. GameData.isTakingReward
 * is raised while the view lives.
 */
using UnityEngine;
using System.Collections.Generic;

public class View_StageRewardDetailList : BaseView,OWTableViewDelegate
{
		private int index;
		
		private List<ObtainItem> obtainItems;
		
		private int taskID;
		
		/// <summary>
		/// Stays true unless the task is both passed and taken; while true, configCellAtIndex
		/// clears the owner flag on every row.
		/// </summary>
		private bool justShow=true;//是否只是展示
		
		public UILabel labelNeedStar;//需要多少颗星星
	
		public UILabel labelStarState;//目前是多少颗
		
		/// <summary>
		/// Indexed by state: 0 passed but not taken, 1 taken, 2 not passed; updateState hides all,
		/// then shows one.
		/// </summary>
		public GameObject[] stateSigns;
		
		public OWTableView itemTable;
		
		/// <summary>
		/// Placeholders for empty reward slots; setNull uses the first three.
		/// </summary>
		public GameObject[] nullCells;//空的cell
	
		public event EventWithInt takeEvent;

 		/// <summary>
 		/// The flag is cleared here too, because chooseItem destroys the object without going
 		/// through closeView.
 		/// </summary>
 		void OnDestroy()
		{
				GameData.singleTon().isTakingReward=false;
		}
	
		public void initView_StageRewardDetailList(TaskData pTask,int pIndex)
		{
				base.initView();
			
				this.transform.localPosition=new Vector3(0,0,-200);
			
				GameData.singleTon().isTakingReward=true;
			
				index=pIndex;
			
				labelNeedStar.text=string.Format(Localization.instance.Get("Stage_Collect"),pTask.taskCondition);
			
				labelStarState.text=PlayerStageData.getCurrentStarsOfChapterIndex(GameData.singleTon().curChapter)+"/"+PlayerStageData.getTotalStarsOfChapterIndex(GameData.singleTon().curChapter);
			
				obtainItems=pTask.rewards.obtainItems;
			
				// Three reward slots are assumed: one reward gives 2 placeholders and locks
				// dragging, while three or more rewards give none.
				setNull(3-obtainItems.Count);

				// obtainItems is already set before the table gets its delegate and reloads, since
				// the row count is read from it.
				itemTable.setDelegate(this);
			
				taskID=pTask.taskID;
			
				updateState();
			
		}
	
		public override void closeView ()
		{
				GameData.singleTon().isTakingReward=false;
			
				base.closeView ();
		}
	
		/// <summary>
		/// Public, so the owner can re-run it; it reads task state from PlayerTaskData each time
		/// and ends by rebuilding all rows.
		/// </summary>
		public void updateState()
		{

				for(int i=0;i<stateSigns.Length;i++)
				{
						stateSigns[i].SetActive(false);
				}

				// A passed task turns the star count green; otherwise it is red and sign 2 shows.
				if(PlayerTaskData.isTaskPassed(taskID))
				{
						labelStarState.color=Color.green;
					
						// A taken task plays the chest sound and spawns the take effect at this
						// view's origin on every updateState call that finds it taken.
						if(PlayerTaskData.isTaskTaken(taskID))
						{
							
								GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_OpenChest);
							
								GameObject _FlyingItem = GameObject.Instantiate(Resources.Load("Effects/prefab/ui_eff/ui_taken_eff/ui_take_eff")) as GameObject;
			
								_FlyingItem.transform.parent = this.transform;

								_FlyingItem.transform.localPosition = Vector3.zero;
			
								_FlyingItem.transform.localRotation = Quaternion.identity;
			
								_FlyingItem.transform.localScale = Vector3.one;
							
								// Only this state lets rows show the owner flag.
								justShow=false;
							
								stateSigns[1].SetActive(true);
						}
						else
						{
								justShow=true;
								stateSigns[0].SetActive(true);
						}
						
				}
				else
				{
						justShow=true;
						labelStarState.color=Color.red;
					
						stateSigns[2].SetActive(true);
				}

				itemTable.reloadData();
			
		}
		
		/// <summary>
		/// Shows the first pNullNum placeholders and hides the rest, e.g. 2 shows nullCells[0] and
		/// [1]; zero or a negative value shows none and allows dragging.
		/// </summary>
		private void setNull(int pNullNum)//补全空格
		{
				if(pNullNum>0)
				{
						itemTable.enableDrag(false);
				}
				else
				{
						itemTable.enableDrag(true);
				}
			
				for(int i=0;i<3;i++)
				{
						nullCells[i].SetActive(false); 
						
						if(pNullNum>0 && i < pNullNum)
						{
								nullCells[i].SetActive(true);
						}
				}
				
		}
		
		/// <summary>
		/// Opens the detail view for row pIndex by item type; hero souls, fortune and any other
		/// type open nothing and are not repositioned.
		/// </summary>
		private void checkItem(int pIndex)
		{
				ObtainItem _item = obtainItems[pIndex];
			
				ItemData _itemData=ItemPrototype.getItemDataByID(_item.itemID);
			
				BaseView _BaseView=null;
			
				switch((ItemType)_itemData.type)
				{
				case ItemType.hero:

						// Heroes are shown at level 1 with the prototype's initial ap, dp, hp and
						// mp.
						HeroData _hero=HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,_itemData.prototypeID);
					
						HeroAttribute _heroAttribute=new HeroAttribute();

						_heroAttribute.ap=_hero.initialAP;
					
						_heroAttribute.dp=_hero.initialDP;
					
						_heroAttribute.hp=_hero.initialHP;
					
						_heroAttribute.mp=_hero.initialMP;
					
						_BaseView=PopViewManager.openView_HeroDetail(_hero.heroID,1,_heroAttribute,string.Empty,string.Empty,false);
					break;
						
				case ItemType.equipment:
					
						EquipmentData _equipment=EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype,_itemData.prototypeID);
			
						// Equipment detail gets half the prototype's costMoney by integer
						// division, so 51 becomes 25.
						_BaseView=PopViewManager.openView_EquipmentDetail(_equipment.equipmentID,1,0,_equipment.costMoney/2,string.Empty,string.Empty,false,false);
					break;
					
				case ItemType.skill:
					
						SkillData _skill=SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype,_itemData.prototypeID);
			
						_BaseView=PopViewManager.openView_SkillDetail(_skill.skillID,1,string.Empty,string.Empty,false,false);
					break;
					
				// A piece opens the detail of the skill it belongs to.
				case ItemType.piece:
					
						PieceData _piece=PiecePrototype.getPieceDataByID(GameData.singleTon().piecePrototype,_itemData.prototypeID);
					
						SkillData _pSkill = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, _piece.skillID);
						
						_BaseView=PopViewManager.openView_SkillDetail(_pSkill.skillID,1,string.Empty,string.Empty,false,false);
					break;
					
				case ItemType.consumeItem:
						
						_BaseView=PopViewManager.openView_ItemDetail(_itemData.itemName,_itemData.itemIcon,_itemData.itemDescription,0);
					break;
				
				case ItemType.privilege:
					
						_BaseView=PopViewManager.openView_ItemDetail(_itemData.itemName,_itemData.itemIcon,_itemData.itemDescription,0);
					break;
					
				default:
					break;
				}
			
				if(_BaseView!=null)
				{
						// The opened view gets z equal to this view's parent z minus 300; a parent
						// at z 0 gives -300.
						_BaseView.transform.localPosition=new Vector3(0,0,base.transform.parent.localPosition.z-300);
				}

			
		}
	
		/// <summary>
		/// Row choose handler: records which hero equip slot to open, jumps to the hero screen and
		/// destroys this view, whose OnDestroy clears isTakingReward.
		/// </summary>
		private void chooseItem(int pIndex)
 		{
				ObtainItem _item = obtainItems[pIndex];
			
				ItemData _itemData = ItemPrototype.getItemDataByID(_item.itemID);
			
				switch((ItemType)_itemData.type)
				{
				case ItemType.equipment:
					
						EquipmentData _equipment=EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype,_itemData.prototypeID);
					
						// Equipment selects the slot equal to its equipmentType; skills use 3, and
						// other types leave equipSlot as it was.
						GameData.singleTon().equipSlot=(int)_equipment.equipmentType;
					break;
					
				case ItemType.skill:
					GameData.singleTon().equipSlot=3;
					break;
					
				default:
					break;
				}
				
				PopViewManager.quickLinkToHeroShow();
			
				GameObject.Destroy(this.gameObject);
		}
		
		public int numberOfCellInTableView (UITable table)
		{
		
				return obtainItems.Count;
		}
	
		/// <summary>
		/// Called by the table per row; the index parameter here hides the index field, so it is
		/// the row, not the task index.
		/// </summary>
		public OWTableViewCell configCellAtIndex (UITable table, int index)
		{
				// Each call instantiates a fresh cell prefab under the table.
				View_StageRewardDetailCell _view_StageRewardDetailCell = NGUITools.AddChild(table.gameObject, Resources.Load("View_UI/View_Battles/View_Stage/View_StageReward/View_StageRewardDetailCell") as GameObject).GetComponent<View_StageRewardDetailCell>();
				
				Debugger.print("get 1 item!");
				
				ObtainItem _item = obtainItems[index];
				
				ItemData _itemData = ItemPrototype.getItemDataByID(_item.itemID);
			
				
				
				string _type = string.Empty;
			
				string _itemName = _itemData.itemName;
			
				int _quality = 0;
			
				bool _isHavelevel = true;//是否有等级
			
				bool _isHaveHero = false;//是否有拥有者
			
				bool _isHeroSoul = false;//是否是英雄聚魂
			
				bool isPiece=false;//是否有数量
			
				int _order=1;
			
				switch((ItemType)_itemData.type)
				{
					case ItemType.fortune:
						_type=string.Empty;
						_isHavelevel = false;

						break;
					
					case ItemType.privilege:
						_type=Localization.instance.Get("Type_Privilege");

						break;
					
					case ItemType.hero:
					
						HeroData _hero=HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,_itemData.prototypeID);
						
						_type=Localization.instance.Get("Type_Hero");

						_quality=_hero.quality;

						break;
				
					case ItemType.heroSoul:
						
						HeroData _hero2=HeroPrototype.getHeroPrototype(GameData.singleTon().heroPrototype,_itemData.prototypeID);
						
						_type=Localization.instance.Get("Type_HeroSoul");
						
						_quality=_hero2.quality;
					
						_isHeroSoul=true;
						
						_isHavelevel = false;
					
						// Hero souls append the localized soul suffix to the name and hide the
						// level.
						_itemName += " " + Localization.instance.Get("HeroSoul_Soul");
						
						break;

					case ItemType.equipment:
					
						EquipmentData _equipment=EquipmentPrototype.getEquipmentPrototype(GameData.singleTon().equipmentPrototype,_itemData.prototypeID);
						
						// Only types 0, 1 and 2 get a label; any other value leaves the type text
						// empty.
						if(_equipment.equipmentType==0)
						{
								_type=Localization.instance.Get("Type_Weapon");
						}
						else if(_equipment.equipmentType==1)
						{
								_type=Localization.instance.Get("Type_Armor");
						}
						else if(_equipment.equipmentType==2)
						{
								_type=Localization.instance.Get("Type_Ornament");
						}
						
						_quality=_equipment.quality;
						
						_isHaveHero=true;
						
						break;

					case ItemType.skill:
						
						SkillData _skill=SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, _itemData.prototypeID);
						
						_type=Localization.instance.Get("Type_Skill");

						_quality=_skill.quality;

						_isHaveHero=true;
						
						break;
					
					case ItemType.piece:
						
						PieceData _piece=PiecePrototype.getPieceDataByID(GameData.singleTon().piecePrototype,_itemData.prototypeID);
						
						SkillData _pSkill = SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, _piece.skillID);
						
						_type=Localization.instance.Get("Type_SkillPiece");

						// The piece icon is built from its skill's icon name plus _Piece and
						// written back onto the looked-up item data.
						_itemData.itemIcon=_pSkill.iconName+"_Piece"; 

						_quality=_pSkill.quality;
					
						isPiece=true;
					
						_order=_piece.order;
						
						break;

					case ItemType.consumeItem:

						ConsumedItemData _consume = ConsumedItemPrototype.getConsumedItemPrototype(_itemData.itemID);

						// Consumables are labeled Material for refineMaterial and Tool otherwise;
						// their quality stays 0.
						if(_consume.type==ConsumeItemType.refineMaterial)
						{
							_type = Localization.instance.Get("Type_Material");
						}
						else
						{
							_type = Localization.instance.Get("Type_Tool");
						}
					
					
						break;
					
					default:
						_quality=0;
						break;
				}
			
				// Outside the taken state no row shows the owner flag, whatever its type.
				if(justShow)
				{
						_isHaveHero=false;
				}
				
				_view_StageRewardDetailCell.configView_StageRewardDetailCell((ItemType)_itemData.type,_type,_itemData.itemIcon,_itemName,_item.count,_quality,_isHavelevel,_isHaveHero,_isHeroSoul,isPiece,_order);
			
				// Handlers are attached to each newly built cell, so check and choose taps on any
				// row come back to this view.
				_view_StageRewardDetailCell.checkEvent+=checkItem;
			
				_view_StageRewardDetailCell.chooseEvent+=chooseItem;
			
				return _view_StageRewardDetailCell;
		}
			
		/// <summary>
		/// Passes the index received at init to takeEvent listeners, if any.
		/// </summary>
		private void take()
		{
				if(takeEvent!=null)takeEvent(index);
			
		}
		

}
