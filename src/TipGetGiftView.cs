/*
 * Popup showing a gift text at z -3500 after the base view setup, with the chest sound played 0.1
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class TipGetGiftView : BaseView {
    
    public UILabel labelContent;
    
    public void initTipGetGiftView(string pContent)
    {
        base.initView();
        
        transform.localPosition = new Vector3(0, 0, -3500);
        
        labelContent.text = pContent;
        
        StartCoroutine(delayPlayMusic());
    }
    private IEnumerator delayPlayMusic()
	{
		yield return new WaitForSeconds(0.1f);
		
		GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_OpenChest);
	}
}
