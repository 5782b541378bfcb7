/*
 * While enabled, swaps in this scene's lightmaps and render settings, and on disable puts the
 * previous ones back. On Start it can run one pending daily-task shortcut. Awake builds lightmap
 * entries from the textures and creates a RenderSetting child if none is assigned. OnEnable saves
 * the current globals before applying these values, and OnDisable restores them. The two public
 * flags are one-shot commands that LateUpdate handles, and it also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Scene : MonoBehaviour {


	public Texture2D[] LightMapTexttures;

	private LightmapData[] LightMapDatas;
	private LightmapData[] BackMapDatas;

	public RenderSetting RenderSetting;

	private RenderSetting BackRenderSetting;

	public bool RenderSettingFormGlobal = false;
	public bool RenderSettingToGlobal = false;
	

	public TopManager topman;

	void Awake () {
		// Each texture becomes the far lightmap of one entry, in the same index order.
		LightMapDatas=new LightmapData[LightMapTexttures.Length];
		for(int i=0;i<LightMapTexttures.Length;i++)
		{
			LightMapDatas[i]=new LightmapData();
			LightMapDatas[i].lightmapFar=LightMapTexttures[i];
		}
		// When none is assigned, a new child is created; its Awake copies the current globals, so
		// applying it changes nothing until its fields are edited.
		if(this.RenderSetting==null)
		{
			this.RenderSetting=new GameObject().AddComponent<RenderSetting>();
			this.RenderSetting.name="RenderSetting";
			this.RenderSetting.transform.parent=this.transform;
		}
	}

	void Start () {
		// LoadLevel is cleared first, so the shortcut runs once per load. The view opened depends
		// on the type of the task at _index in gametasks.
		if (GameData.singleTon ().LoadLevel) {
			GameData.singleTon().LoadLevel=false;
			switch(GameData.singleTon().gametasks[GameData.singleTon()._index].taskType)
			{
			case TaskType.dailyStageBatle:
				topman.showMap();
				break;
			case TaskType.dailyArena:
				// A locked feature shows its lock message instead of opening; dailyLogin does
				// nothing.
				if(GameLimit.isLimitReleased(FunctionLimit.arena))
				{
					PopViewManager.quickLinkToArena();
				}else{
					PopViewManager.showError(true, GameLimit.getLimitMessage(FunctionLimit.arena), false, false );
				}
				break;
			case TaskType.dailyTreasureHunt:
				if(GameLimit.isLimitReleased( FunctionLimit.treasureHunt ))
				{
					PopViewManager.quickLinkToTreasureHunt();
				}else{
					PopViewManager.showError(true, GameLimit.getLimitMessage( FunctionLimit.treasureHunt ), false, false );
				}
				break;
			case TaskType.dailyFightThrough:
				if( GameLimit.isLimitReleased( FunctionLimit.fightThrough ) )
				{
					PopViewManager.openFightThrough();
				}else{
					PopViewManager.showError(true, GameLimit.getLimitMessage( FunctionLimit.fightThrough ), false, false );
				}
				break;
			case TaskType.dailyBossBattle:
				if( GameLimit.isLimitReleased( FunctionLimit.boss ) )
				{
					PopViewManager.openBoss();
				}else{
					PopViewManager.showError(true, GameLimit.getLimitMessage( FunctionLimit.boss ), false, false );
				}
				break;
			case TaskType.dailyRecruitGreen:
			case TaskType.dailyRecruitBlue:
			case TaskType.dailyRecruitPurple:
			case TaskType.dailyRecruitAll:
				PopViewManager.openView_HeroRecruit();
				break;
			case TaskType.dailyHeroTrain:
				if( GameLimit.isLimitReleased( FunctionLimit.heroTrain ) )
				{
					PopViewManager.quickLinkToHeroTrain();
				}else{
					PopViewManager.showError(true, GameLimit.getLimitMessage( FunctionLimit.heroTrain ), false, false );
				}
				break;
			case TaskType.dailyEquipmentEnhance:
				if( GameLimit.isLimitReleased( FunctionLimit.equipmentEnhance ) )
				{
					PopViewManager.quickLinkToEquipment();
				}else{
					PopViewManager.showError(true, GameLimit.getLimitMessage( FunctionLimit.equipmentEnhance ), false, false );
				}
				break;
			case TaskType.dailyUpgradeSkill:
				if( GameLimit.isLimitReleased( FunctionLimit.skillUpgrade ) )
				{
					PopViewManager.quickLinkToSkill();
				}else{
					PopViewManager.showError(true, GameLimit.getLimitMessage( FunctionLimit.skillUpgrade ) , false, false );
				}
				break;
			case TaskType.dailyVipLevel:
				GameData.singleTon().currentTopMgr.funcMgr.openVIP();
				break;
			case TaskType.dailyLogin:
				break;
			case TaskType.dailyDeclareWar:
			PopViewManager.openDeclareWar();
				break;
			case TaskType.dailyCook:
			PopViewManager.openCook();
				break;
			case TaskType.dailyGreenEquipment:
			case TaskType.dailyBlueEquipment:
			case TaskType.dailyPurpleSkill:
				GameData.singleTon().currentTopMgr.funcMgr.openShopList();
				break;
			case TaskType.dailyPurpleHero:
				PopViewManager.openView_HeroRecruit();
				break;
			}
		}
	}

	void OnEnable()
	{
		BackMapDatas=LightmapSettings.lightmaps;
		LightmapSettings.lightmaps=LightMapDatas;

		// The backup is filled from the globals before they are overwritten below, which lets
		// OnDisable restore them.
		BackRenderSetting=new RenderSetting();
		BackRenderSetting.RenderSettingFormGlobal();

		if(this.RenderSetting!=null)
		{
			RenderSetting.RenderSettingToGlobal();
		}

	}
	void Update ()
	{

	}
	void LateUpdate()
	{
		// Each flag acts like a button: it copies once between the component and the globals, then
		// clears itself.
		if(RenderSettingFormGlobal)
		{
			this.RenderSetting.RenderSettingFormGlobal();
			RenderSettingFormGlobal=false;
		}
		if(RenderSettingToGlobal)
		{
			this.RenderSetting.RenderSettingToGlobal();
			RenderSettingToGlobal=false;
		}
	}

	void OnDisable()
	{
		// Restores what OnEnable saved, so every enable must be paired with this disable.
		LightmapSettings.lightmaps=BackMapDatas;

		BackRenderSetting.RenderSettingToGlobal();
	}


}
