/*
 * Plays music on one AudioSource and effects on another, loading every clip through ResourceLoader
 * by folder and name. Each source's enabled flag is its on/off switch: it is set from PlayerPrefs
 * in Awake, saved back by setMusicOn and setSoundOn, and checked by every play method before
 * anything loads. currentMusicType remembers the playing track, so repeated requests for it do
 * nothing, and stopBackgroundMusic clears it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public AudioSource soundPlayer;
	public AudioSource musicPlayer;

	/// <summary>
	/// Reset to None by stopBackgroundMusic, so the next request for any track reloads it.
	/// </summary>
	private BackgroundMusicType currentMusicType;

	void Awake()
	{
		// Missing keys default to 1 (on); pFirstIn keeps startup from starting music or playing a
		// click.
		setMusicOn(PlayerPrefs.GetInt("MusicSwitch",1)==1?true:false,true);
		setSoundOn(PlayerPrefs.GetInt("SoundSwitch",1)==1?true:false,true);
	}
	
	/// <summary>
	/// Reports the switch state, not whether anything is audible.
	/// </summary>
	public bool isMusicOn()
	{
		return musicPlayer.enabled;
	}

	public bool isSoundOn()
	{
		return soundPlayer.enabled;
	}


	/// <summary>
	/// Saves the choice whether on or off; turning music off only disables the source.
	/// </summary>
	public void setMusicOn(bool pOn,bool pFirstIn = false)
	{
		musicPlayer.enabled=pOn;
		if (pOn)
		{
			if (!pFirstIn)
			{
				// If MainScene is already the current type, playBackgroundMusic returns early, so
				// the Play after it restarts the existing clip.
				playBackgroundMusic(BackgroundMusicType.MainScene);
				musicPlayer.Play();
			}
		}
		
		PlayerPrefs.SetInt("MusicSwitch",pOn?1:0);
	}

	public void setSoundOn(bool pOn,bool pFirstIn = false)
	{
		soundPlayer.enabled=pOn;
		if (pOn)
		{
			// The click goes through the GameData-held manager and runs after soundPlayer has been
			// enabled above.
			if (!pFirstIn)
				GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_ClickButton);
		}
		
		PlayerPrefs.SetInt("SoundSwitch",pOn?1:0);
	}


	public void playBackgroundMusic(BackgroundMusicType pMusicType)
	{
		// Returns before currentMusicType changes, so the same type can still load after music is
		// re-enabled.
		if (!musicPlayer.enabled)
		{
			return;
		}
		
		// Two Battle1 requests in a row load and start the clip only once.
		if (pMusicType==currentMusicType)
		{
			return;
		}

		// Recorded before the clip loads, so the type counts as current even if loading yields no
		// clip.
		currentMusicType=pMusicType;
		
		string tPath="Audio/BGMusic/";
		string tAudioName=string.Empty;

		if (pMusicType==BackgroundMusicType.Login)
		{
			tAudioName="Login_BGMusic";
		}
		else if (pMusicType==BackgroundMusicType.MainScene)
		{
			tAudioName="MainScene_BGMusic";

		}
		else if (pMusicType==BackgroundMusicType.Battle1)
		{
			tAudioName="Fight_BGMusic1";

		}
		else if (pMusicType==BackgroundMusicType.Battle2)
		{
			tAudioName="Fight_BGMusic2";

		}
		
		musicPlayer.loop=true;
		musicPlayer.clip=ResourceLoader.loadAudio(tPath,tAudioName);
		musicPlayer.Play();
	}
	
	/// <summary>
	/// Plays whatever clip is assigned, without the enabled or same-track checks.
	/// </summary>
	public void playBackgroundMusic()
	{
		 musicPlayer.Play();
	}
	
	public void stopBackgroundMusic()
	{
		currentMusicType=BackgroundMusicType.None;
		musicPlayer.Stop();
	}

	/// <summary>
	/// Each of the eight voice types maps to a file under Audio/Characters/ with an _attack suffix;
	/// the hit and death methods below use the same prefixes with _beaten and _dead.
	/// </summary>
	public void playCharacterAttackSound(CharacterSoundType pSoundType)
	{
		if (!soundPlayer.enabled)
		{
			return;
		}
		
		string tPath="Audio/Characters/";
		string tAudioName=string.Empty;
		if (pSoundType==CharacterSoundType.Male_Muscle)
		{
			tAudioName="strongman_attack";

		}
		else if (pSoundType==CharacterSoundType.Male_Old)
		{
			tAudioName="oldman_attack";

		}
		else if (pSoundType==CharacterSoundType.Male_Gentle)
		{
			tAudioName="civilian_attack";

		}
		else if (pSoundType==CharacterSoundType.Male_Young)
		{
			tAudioName="youngman_attack";

		}
		else if (pSoundType==CharacterSoundType.Male_Midlife)
		{
			tAudioName="gentleman_attack";

		}
		else if (pSoundType==CharacterSoundType.Female_Loli)
		{
			tAudioName="youngwoman_attack";

		}
		else if (pSoundType==CharacterSoundType.Female_Mature)
		{
			tAudioName="female_attack";

		}
		else if (pSoundType==CharacterSoundType.Female_Sexy)
		{
			tAudioName="sexpot_attack";

		}
		
		// PlayOneShot mixes over sounds already playing on this source instead of cutting them
		// off.
		soundPlayer.PlayOneShot(ResourceLoader.loadAudio(tPath,tAudioName));
	}
	
	public void playCharacterHitSound(CharacterSoundType pSoundType)
	{
		if (!soundPlayer.enabled)
		{
			return;
		}
		
		string tPath="Audio/Characters/";
		string tAudioName=string.Empty;
		if (pSoundType==CharacterSoundType.Male_Muscle)
		{
			tAudioName="strongman_beaten";

		}
		else if (pSoundType==CharacterSoundType.Male_Old)
		{
			tAudioName="oldman_beaten";

		}
		else if (pSoundType==CharacterSoundType.Male_Gentle)
		{
			tAudioName="civilian_beaten";

		}
		else if (pSoundType==CharacterSoundType.Male_Young)
		{
			tAudioName="youngman_beaten";

		}
		else if (pSoundType==CharacterSoundType.Male_Midlife)
		{
			tAudioName="gentleman_beaten";

		}
		else if (pSoundType==CharacterSoundType.Female_Loli)
		{
			tAudioName="youngwoman_beaten";

		}
		else if (pSoundType==CharacterSoundType.Female_Mature)
		{
			tAudioName="female_beaten";

		}
		else if (pSoundType==CharacterSoundType.Female_Sexy)
		{
			tAudioName="sexpot_beaten";

		}

		soundPlayer.PlayOneShot(ResourceLoader.loadAudio(tPath,tAudioName));
	}
	
	public void playCharacterDeadSound(CharacterSoundType pSoundType)
	{
		if (!soundPlayer.enabled)
		{
			return;
		}
		
		string tPath="Audio/Characters/";
		string tAudioName=string.Empty;
		if (pSoundType==CharacterSoundType.Male_Muscle)
		{
			tAudioName="strongman_dead";

		}
		else if (pSoundType==CharacterSoundType.Male_Old)
		{
			tAudioName="oldman_dead";

		}
		else if (pSoundType==CharacterSoundType.Male_Gentle)
		{
			tAudioName="civilian_dead";

		}
		else if (pSoundType==CharacterSoundType.Male_Young)
		{
			tAudioName="youngman_dead";

		}
		else if (pSoundType==CharacterSoundType.Male_Midlife)
		{
			tAudioName="gentleman_dead";

		}
		else if (pSoundType==CharacterSoundType.Female_Loli)
		{
			tAudioName="youngwoman_dead";

		}
		else if (pSoundType==CharacterSoundType.Female_Mature)
		{
			tAudioName="female_dead";

		}
		else if (pSoundType==CharacterSoundType.Female_Sexy)
		{
			tAudioName="sexpot_dead";

		}
		
		soundPlayer.PlayOneShot(ResourceLoader.loadAudio(tPath,tAudioName));		
	}

	/// <summary>
	/// Six weapon types map to numbered fight_act clips; ShowMagic is the one the skill camera
	/// sweep requests.
	/// </summary>
	public void playWeaponAttackSound(WeaponSoundType pSoundType)
	{
		if (!soundPlayer.enabled)
		{
			return;
		}
		
		string tPath="Audio/Weapon/";
		string tAudioName=string.Empty;
		if (pSoundType==WeaponSoundType.Long_Hew)
		{
			tAudioName="fight_act_1";

		}
		else if (pSoundType==WeaponSoundType.Long_Sweep)
		{
			tAudioName="fight_act_2";

		}
		else if (pSoundType==WeaponSoundType.Long_Swipe)
		{
			tAudioName="fight_act_3";

		}
		else if (pSoundType==WeaponSoundType.Short_Hew)
		{
			tAudioName="fight_act_4";

		}
		else if (pSoundType==WeaponSoundType.Magic_Fan)
		{
			tAudioName="fight_act_5";

		}
		else if (pSoundType==WeaponSoundType.ShowMagic)
		{
			tAudioName="fight_act_9";

		}
		
		soundPlayer.PlayOneShot(ResourceLoader.loadAudio(tPath,tAudioName));		
	}

	public void playSkillSound(int pSkillID)
	{
		if (!soundPlayer.enabled)
		{
			return;
		}
		
		string tPath="Audio/Skill/";
		// Skill 100001 looks for Audio/Skill/skill_100001; a null result falls back to the shared
		// skill_passive clip.
		string tAudioName="skill_"+pSkillID;
		
		AudioClip tClip=ResourceLoader.loadAudio(tPath,tAudioName);
		if (tClip==null)
		{
			tClip=ResourceLoader.loadAudio(tPath,"skill_passive");//默认被动技能还没音效
		}
		soundPlayer.PlayOneShot(tClip);
	}
	
	/// <summary>
	/// Six game events map to clips under Audio/Game/.
	/// </summary>
	public void playGameSound(GameSoundType pSoundType)
	{
		if (!soundPlayer.enabled)
		{
			return;
		}
		
		string tPath="Audio/Game/";
		string tAudioName=string.Empty;
		if (pSoundType==GameSoundType.Game_Fight)
		{
			tAudioName="fight_start";
		}
		else if (pSoundType==GameSoundType.Game_Transition)
		{
			tAudioName="fight_transition";
		}
		else if (pSoundType==GameSoundType.Game_Charge)
		{
			tAudioName="fight_charge";
		}
		else if (pSoundType==GameSoundType.Game_Bump)
		{
			tAudioName="fight_bump";
		}
		else if (pSoundType==GameSoundType.Game_Win)
		{
			tAudioName="Game_Win";
		}
		else if (pSoundType==GameSoundType.Game_Lose)
		{
			tAudioName="Game_Lose";
		}
		
		soundPlayer.PlayOneShot(ResourceLoader.loadAudio(tPath,tAudioName));
	}

	/// <summary>
	/// Twelve UI events map to clips under Audio/System/, mostly named after the event.
	/// </summary>
	public void playSystemSound(SystemSoundType pSoundType)
	{
		if (!soundPlayer.enabled)
		{
			return;
		}
		
		string tPath="Audio/System/";
		string tAudioName=string.Empty;
		
		if (pSoundType==SystemSoundType.System_ClickButton)
		{
			tAudioName="Click";
		}
		else if (pSoundType==SystemSoundType.System_ClickBackButton)
		{
			tAudioName="Click_Back";
		}
		else if (pSoundType==SystemSoundType.System_OpenChest)
		{
			tAudioName="OpenChest";
		}
		else if (pSoundType==SystemSoundType.System_PlayerUpgrade)
		{
			tAudioName="PlayerUpgrade";
		}
		else if (pSoundType==SystemSoundType.System_EquipmentEnhance)
		{
			tAudioName="EquipmentEnhance";
		}
		else if (pSoundType==SystemSoundType.System_SkillUpgrade)
		{
			tAudioName="SkillUpgrade";
		}
		else if (pSoundType==SystemSoundType.System_SkillMix)
		{
			tAudioName="SkillMix";
		}
		else if (pSoundType==SystemSoundType.System_VisitEmperor)
		{
			tAudioName="VisitEmperor";
		}
		else if (pSoundType==SystemSoundType.System_VisitEmperorGetReward)
		{
			tAudioName="VisitEmperorGetReward";
		}
		else if (pSoundType==SystemSoundType.System_CookFinish)
		{
			tAudioName="CookFinish";
		}
		else if (pSoundType==SystemSoundType.System_Caravan)
		{
			tAudioName="Caravan";
		}
		else if (pSoundType==SystemSoundType.System_RecruitFinish)
		{
			tAudioName="RecruitFinish";
		}
		
		soundPlayer.PlayOneShot(ResourceLoader.loadAudio(tPath,tAudioName));
	}

}
