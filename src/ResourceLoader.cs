/*
 * Loads game assets from Unity Resources folders by mapped name. Character and boss models are
 * instantiated into the scene, while materials, atlases and audio clips are returned as loaded
 * assets. Model and atlas names come from NounMapper.
 */
using UnityEngine;

public class ResourceLoader
{
	public ResourceLoader()
	{
	}
	
	public static GameObject loadCharacterModel(int pModelID, bool pIsForBattle)
	{
		GameObject _charModel = null;
		
		string _modelName = NounMapper.getModelNameByID(pModelID, pIsForBattle);
		Object _model = Resources.Load("Characters/" + _modelName);
		
		// Resources.Load returns null for a missing path, and Instantiate then throws.
		_charModel = (GameObject) Object.Instantiate(_model);
		
		return _charModel;
	}
	
	public static Material loadCharacterMaterial(string pMatName)
	{
		Material _charMaterial = null;
		
		// 若添加材质需要进行平台区分
		string _platformName = "_iPhone5Mat";
		
		// For pMatName Hero the path is CharacterMaterials/Hero_iPhone5Mat.
		_charMaterial = (Material) Resources.Load("CharacterMaterials/" + pMatName + _platformName);
		
		return _charMaterial;
	}
	
	
	public static GameObject loadBossModel(int pModelID)
	{
		GameObject _bossModel = null;
		
		string _modelName = NounMapper.getBossModelNameByID(pModelID);
		Object _model = Resources.Load("Monsters/" + _modelName);
		
		_bossModel = (GameObject) Object.Instantiate(_model);
		
		return _bossModel;
	}
	
	public static UIAtlas loadAtlasByItemType(ItemType pItemType)
	{
		UIAtlas _atlas = null;
		
		string _atlasName = NounMapper.getAtlasNameByItemType(pItemType);
		Object _obj = Resources.Load("View_Pics/Icons/AllAtlas/" + _atlasName);
		// The loaded asset is cast to GameObject and its UIAtlas component is returned.
		_atlas = ((GameObject) _obj).GetComponent<UIAtlas>();
		
		return _atlas;
	}
	
	
	public static AudioClip loadAudio(string pPath, string pAudioName)
	{
		AudioClip _clip = null;
		
		// The two strings are joined as they are, so pPath must end with a slash.
		_clip = (AudioClip) Resources.Load(pPath + pAudioName);
		
		return _clip;
	}
	
	
}
