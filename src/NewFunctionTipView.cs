/*
 * Fills a tip panel with a sprite, a text and a title at z -3000; OnGo hands control to the guide
 * manager's current function, raises goEvent and destroys the panel, and any destruction resets
 * the guide's CurrentNewFunctionType to NULL.
 */
using UnityEngine;

public class NewFunctionTipView : BaseView
{
	#region Field
    public UISprite NoteSprite;
	public UILabel NoteLabel;
	public UILabel NoteTitle;

    #endregion

	#region Event_Method
	public event EventWithNoArgs goEvent;
	
	void OnDestroy()
	{
		//防止指引错误
		GuideMananger.Instance.CurrentNewFunctionType = GuideMananger.NewFunctionType.NULL;
    }
    #endregion

	#region Main_Method

	public void InitTipView (string noteString, string noteSpriteName,string noteTitle)
	{
		NoteSprite.spriteName = noteSpriteName;
        NoteLabel.text = noteString;
		NoteTitle.text = noteTitle;
        this.transform.localPosition = new Vector3(0, 0, -3000);
    }

    private void OnGo()
    {
        // For UpgrdeSkill, UpgrdeEquip and LearnHero the isFromQuickLink flag is raised before
        // GoCurrentFunction runs.
        if (GuideMananger.Instance.CurrentNewFunctionType == GuideMananger.NewFunctionType.UpgrdeSkill || GuideMananger.Instance.CurrentNewFunctionType == GuideMananger.NewFunctionType.UpgrdeEquip || GuideMananger.Instance.CurrentNewFunctionType == GuideMananger.NewFunctionType.LearnHero)
        {
            GameData.singleTon().isFromQuickLink = true;
        }
        GuideMananger.Instance.GoCurrentFunction();
		
		if(goEvent != null)
		{
			goEvent();
		}
		
        // Destroy is deferred to the end of the frame, so OnDestroy clears CurrentNewFunctionType
        // only after GoCurrentFunction and the goEvent handlers have used it.
        GameObject.Destroy(this.gameObject);
    }
    #endregion
}
