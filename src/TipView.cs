/*
 * General item tip with a quality-coloured name, a description, an icon from the item type's
 * atlas, an optional soul sign and a delayed sound. Equipment and skill tips can offer a go button
 * that leads to the hero screen.
 */
using UnityEngine;
using System.Collections;

public class TipView : BaseView
{
    public UILabel nameLabel;
    public UILabel informationLabel;
    public UISprite itemIcon;
    public GameObject soulSign;
    public GameObject goButton;

    public void initTipView(string pName, string pInformation, ItemType pItemType, string pIconName, int pQuality = 0, bool pIsSoul = false)
    {
        initView();	// 一定要放在第一行上面
		transform.localPosition = new Vector3(0, 0, -3500);

        nameLabel.text = pName;
        nameLabel.color = NounMapper.getColorByQuality(pQuality);
        nameLabel.effectColor = UsefulMath.getColorByFactor(nameLabel.color, 0.8f);
        informationLabel.text = pInformation;
        itemIcon.atlas = ResourceLoader.loadAtlasByItemType(pItemType);
        itemIcon.spriteName = pIconName;
        soulSign.SetActive(pIsSoul);
        StartCoroutine(delayPlayMusic());

        // The go button appears only for equipment or skills, and only while the guide is
        // disabled.
        if (pItemType == ItemType.equipment || pItemType == ItemType.skill)
        {
            if (!GuideMananger.Instance.Enabled)
            {
                goButton.SetActive(true);
            }
            else
            {
                goButton.SetActive(false);
            }
        }
        else
        {
            goButton.SetActive(false);
        }
    }
    /// <summary>
    /// The normal close path resets the shared equipSlot to -1.
    /// </summary>
    public override void closeView()
    {
        GameData.singleTon().equipSlot = -1;
        base.closeView();
    }

    private IEnumerator delayPlayMusic()
    {
        yield return new WaitForSeconds(0.1f);

        GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_OpenChest);
    }

    private void goAndSee()
    {
        PopViewManager.quickLinkToHeroShow();
        // Calls base.closeView directly, bypassing the override, so equipSlot is left as it is
        // when navigating.
        base.closeView();
    }
}
