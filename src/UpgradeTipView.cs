using UnityEngine;
using System.Collections;

/// <summary>
/// Level-up popup. It fills '#' placeholders in the level and hero labels and shows the gold and
/// sliver amounts. It plays the upgrade sound after 0.1 seconds and clears the guide's
/// isShowUpgradeLvTipView flag on close.
/// </summary>
public class UpgradeTipView : BaseView
{
	public UILabel level;
	public UILabel hero;
	public UILabel gold;
	public UILabel sliver;
	void Start ()
	{
	}

	void Update ()
	{
	}
	
	public void InitUpgradeTipView(int level,int hero,int gold,int sliver)
	{
		// Replace works on the label's current text, so a second call finds no '#' and leaves the
		// old numbers.
		this.level.text = this.level.text.Replace("#",string.Empty+level);
		this.hero.text = this.hero.text.Replace("#", string.Empty+hero);
		this.gold.text = string.Empty+gold;
		this.sliver.text =string.Empty+ sliver;
		
		transform.localPosition = new Vector3(0, 0, -3500);
		StartCoroutine(delayPlayMusic());
		closeEvent += new EventWithNoArgs(close);
	}	
	
	private IEnumerator delayPlayMusic()
	{
		yield return new WaitForSeconds(0.1f);		
		GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_PlayerUpgrade);
	}
	
	void close()
	{
		GuideMananger.Instance.isShowUpgradeLvTipView = false;
	}
}
