/*
 * Keeps every battle character spawned for a fight, keyed by character ID, and answers lookups for
 * the rest of the battle code. createCharacter loads the model, sets it up, and files its ID as
 * hero (tag 1) or enemy (tag 0). The ID lists keep spawn order, and all per-side queries read
 * through them into characterDic. Each physics step rescales every character's outline width by
 * its distance to the camera, using the offset chosen by setOutLineMode. clear destroys the models
 * and empties all four collections, so characters from one fight do not carry into the next.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterManager : MonoBehaviour
{ 
	public GameObject characterContainer;
	public Transform camTrans;
	
	/// <summary>
	/// Main lookup from character ID to its spawned behaviour; it also holds characters whose tag
	/// is neither 0 nor 1.
	/// </summary>
	private Dictionary<long,HeroBehavior> characterDic=new Dictionary<long,HeroBehavior>();
	private List<long> heroIDs=new List<long>();
	private List<long> enemyIDs=new List<long>();
	/// <summary>
	/// The battle data each character was created from, filled by createCharacter and read only
	/// through getBattleCharacterByID.
	/// </summary>
	private Dictionary<long,BattleCharacter> battleCharacters=new Dictionary<long, BattleCharacter>();
	/// <summary>
	/// Chooses the outline offset in FixedUpdate: 0.2 when true, 0.8 otherwise.
	/// </summary>
	private bool isBoss;
	
	void FixedUpdate ()
	{
		if (isBoss)
		{
			foreach (HeroBehavior pHero in characterDic.Values)
			{
				float tDistance=Vector3.Distance(pHero.transform.position,camTrans.position);
				// Width falls 0.05 per unit of camera distance, with no clamp: at distance 13 the
				// scale is 20*0.05+0.2 = 1.2.
				float tScale=(33- tDistance)*0.05f+0.2f;
				pHero.setOutlineWidthScale(tScale);
			}
		}
		else
		{
			foreach (HeroBehavior pHero in characterDic.Values)
			{
				float tDistance=Vector3.Distance(pHero.transform.position,camTrans.position);
				// Same slope with a 0.8 offset, so distance 13 gives 1.8 and distance 33 gives
				// 0.8.
				float tScale=(33- tDistance)*0.05f+0.8f;
				pHero.setOutlineWidthScale(tScale);
			}
			
		}

	}
	
	public void setOutLineMode(bool pIsBoss)
	{
		isBoss=pIsBoss;
	}
	
	public HeroBehavior createCharacter(Vector3 pPosition, int pToward, int pTag, BattleCharacter pBattleCharacter, bool pPoss=true)
	{
		battleCharacters[pBattleCharacter.characterID]=pBattleCharacter;
			
		Quaternion tOrn=Quaternion.identity;
		
		// Only -1 turns the model 180 degrees about Y; any other value keeps the identity
		// rotation.
		if (pToward ==-1)
		{
			tOrn=Quaternion.Euler(0,180,0);
		}
		
		GameObject tHeroGO=ResourceLoader.loadCharacterModel(pBattleCharacter.modelID, true);
		tHeroGO.transform.localPosition=pPosition;
		tHeroGO.transform.localRotation=tOrn;
		// Assigning transform.parent after the pose keeps the object's current world pose rather
		// than reinterpreting these values relative to the container.
		tHeroGO.transform.parent=characterContainer.transform;
		
		HeroBehavior tHero=tHeroGO.GetComponent<HeroBehavior>();
		tHero.init();
		tHero.formationOrder=pBattleCharacter.order;
		tHero.order=pBattleCharacter.order;
		tHero.characterTag=pTag;
		tHero.characterName=pBattleCharacter.name;
		tHero.heroID=pBattleCharacter.heroID;
		tHero.modelID=pBattleCharacter.modelID;
		tHero.iconName=pBattleCharacter.iconName;
		tHero.init(pPosition,pToward, pBattleCharacter, pPoss);
		
		// A repeated characterID replaces the earlier behaviour here, while the ID lists below
		// gain a second entry.
		characterDic[pBattleCharacter.characterID]=tHero;
		// Any tag other than 1 or 0 leaves the character reachable only through getCharacter and
		// getAllCharacters.
		if (pTag==1) 
		{
			heroIDs.Add(pBattleCharacter.characterID);
		}
		else if (pTag==0)
		{
			enemyIDs.Add(pBattleCharacter.characterID);
		}
		return tHero;

	}
	
	/// <summary>
	/// Returns null for an unknown ID; the other ID-based getters below index the dictionary
	/// directly and throw KeyNotFoundException instead.
	/// </summary>
	public HeroBehavior getCharacter(long pCharacterID)
	{
		if (characterDic.ContainsKey(pCharacterID))
		{
			return characterDic[pCharacterID];
		}
		
		return null;
	}
	
	public HeroBehavior getHeroByOrder(int pOrder)
	{
		// Scans heroes in spawn order and returns the first whose current order matches, or null
		// when none does.
		foreach (long pHeroID in heroIDs)
		{
			if (characterDic[pHeroID].order==pOrder)
			{
				return characterDic[pHeroID];
			}
		}
		
		return null;
		
	}
	
	public HeroBehavior getEnemyByOrder(int pOrder)
	{
		foreach (long pEnemyID in enemyIDs)
		{
			if (characterDic[pEnemyID].order==pOrder)
			{
				return characterDic[pEnemyID];
			}
		}
		
		return null;
		
	}
	
	public List<HeroBehavior> getAllCharacters()
	{
		// A fresh list each call, so callers can change it without touching the registry.
		List<HeroBehavior> tCharacters=new List<HeroBehavior>();
		foreach (HeroBehavior pHeroBehavior in characterDic.Values)
		{
			tCharacters.Add(pHeroBehavior);
		}
		
		return tCharacters;
	}
	
	public List<HeroBehavior> getHeroCharacters()
	{
		List<HeroBehavior> tHeroCharacters=new List<HeroBehavior>();
		foreach (long pHeroID in heroIDs)
		{
			tHeroCharacters.Add(characterDic[pHeroID]);
		}
		
		return tHeroCharacters;
	}
	
	public List<HeroBehavior> getEnemyCharacters()
	{
		List<HeroBehavior> tEnemyCharacters=new List<HeroBehavior>();
		foreach (long pEnemyID in enemyIDs)
		{
			tEnemyCharacters.Add(characterDic[pEnemyID]);
		}
		
		return tEnemyCharacters;
	}
	
	public Transform getTransformByID(long pID)
	{
		return characterDic[pID].transform;
	}
	
	public string getNameByID(long pID)
	{
		return characterDic[pID].characterName;
	}
	
	public bool isCharacterDead(long pCharacterID)
	{
		return characterDic[pCharacterID].isDead;
	}
	
	public void makeCharacterHurt(BattleSufferer pSufferer)
	{
		characterDic[pSufferer.suffererID].playHurt(pSufferer);
	}
	
	public string[] getAllHeroIcons()
	{
		// Expects hero orders to be exactly 0 to count-1: three heroes with orders 0, 1, 2 fill a
		// three-slot array, an order of 3 throws IndexOutOfRangeException, and a gap leaves a null
		// slot.
		string[] tIcons=new string[heroIDs.Count];
		foreach (long pHeroID in heroIDs)
		{
			int tOrder=characterDic[pHeroID].order;
			tIcons[tOrder]=characterDic[pHeroID].iconName;
		}
		
		return tIcons;
	}
	
	public string[] getAllEnemyIcons()
	{
		string[] tIcons=new string[enemyIDs.Count];
		foreach (long pEnemyID in enemyIDs)
		{
			int tOrder=characterDic[pEnemyID].order;
			tIcons[tOrder]=characterDic[pEnemyID].iconName;
		}
		
		return tIcons;
	}
	
	// 我方所有英雄的总当前血量百分比
	public float getAllHeroHPRatio()
	{
		// Ratio of summed current HP to summed max HP, not an average of per-hero ratios: 300/1000
		// and 200/500 give 500/1500 = 0.33. An empty side or zero total max gives 0.
		float tTotalHP=0;
		float tMaxHP=0;
		foreach (long pHeroID in heroIDs)
		{
			HeroBehavior pHero=characterDic[pHeroID];
			tTotalHP+=pHero.currentHp;
			tMaxHP+=pHero.totalHp;
		}
		
		if (tMaxHP!=0)
		{
			return tTotalHP/tMaxHP;
		}
		
		return 0;	
	}
	
	// 敌方所有英雄的总当前血量百分比
	public float getAllEnemyHPRatio()
	{
		float tTotalHP=0;
		float tMaxHP=0;
		foreach (long pEnemyID in enemyIDs)
		{
			HeroBehavior pHero=characterDic[pEnemyID];
			tTotalHP+=pHero.currentHp;
			tMaxHP+=pHero.totalHp;
		}
		
		if (tMaxHP!=0)
		{
			return tTotalHP/tMaxHP;
		}
		
		return 0;	
	}
	
	
	public void clear()
	{
		foreach (HeroBehavior _hero in characterDic.Values)
		{
			// Destroy is deferred to the end of the frame, so the models may still exist this
			// frame while the collections are already empty.
			Destroy(_hero.gameObject);
		}
		
		characterDic.Clear();
		heroIDs.Clear();
		enemyIDs.Clear();
		battleCharacters.Clear();
	}
	
	/// <summary>
	/// Throws for any ID not registered since the last clear.
	/// </summary>
	public BattleCharacter getBattleCharacterByID(long pCharacterID)
	{
		return battleCharacters[pCharacterID];
	}
}
