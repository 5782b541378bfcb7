/*
 * Lets the player pick up to a maximum number of unequipped skills from a paged table, filtered by
 * tab, and returns the chosen skillIndex values. Choosing a tab resets the table, sets the type
 * filter and requests skill data. The playerSkillData event then rebuilds the filtered list and
 * reloads the table, which calls back numberOfCellInTableView, then configCellAtIndex for each
 * cell, then finishLoad. Toggling a cell updates the chosen set and reloads again, and sure hands
 * the set to listeners and destroys the view.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class View_SkillMultipleChoose : BaseView, PageTableViewDelegate
{
    public PageTableView skillTable;
    public TabView tabView;
    public GameObject title;
    public UILabel labelSP;
    public UILabel labelPage;
    public UILabel labelChoosed;
    private List<PlayerSkill> skills;
    /// <summary>
    /// Holds skillIndex values, not row positions, so choices survive tab switches and list
    /// rebuilds that reorder the rows.
    /// </summary>
    private List<long> choosedIndexes;
    private int maxNumber;

    /// <summary>
    /// -1 means no type filter (the all tab); any other value is compared with the SkillPrototype
    /// skillType of each skill.
    /// </summary>
    private int skillType = -1;
    private int currentTab;
    private int currentIndex;

    /// <summary>
    /// Cleared while a skill detail popup is open so that swipes on the popup don't page this
    /// table.
    /// </summary>
    private bool turningEnable = true;

    public event EventWithLongList sureEvent;

    void OnEnable()
    {
        FingerGestures.OnSwipe += swipeToTurnPage;
        GameData.singleTon().registerEvent(CommandName.playerData, refreshSP);
        GameData.singleTon().registerEvent(CommandName.playerSkillData, refreshList);
    }

    void OnDisable()
    {
        FingerGestures.OnSwipe -= swipeToTurnPage;
        GameData.singleTon().unregisterEvent(CommandName.playerData, refreshSP);
        GameData.singleTon().unregisterEvent(CommandName.playerSkillData, refreshList);
    }

    public void initView_SkillMultipleChoose(List<long> pChoosedIndexes, int pMaxNumber = 5)
    {
        transform.localPosition = new Vector3(0, 0, -500);
        initView();
        maxNumber = pMaxNumber;
        // Copied into a new list so toggling cells never changes the caller's list; a null
        // argument starts with nothing chosen.
        choosedIndexes = new List<long>();
        if (pChoosedIndexes != null)
        {
            foreach (long index in pChoosedIndexes)
            {
                choosedIndexes.Add(index);
            }
        }

        skillTable.setDelegate(this, 4, 1);
        // The tab handler is attached before tab 0 is selected, so anything that selection raises
        // reaches chooseTab.
        tabView.chooseEvent += chooseTab;
        tabView.setChoosedTab(0, false);
        refreshSP();
    }

    void refreshSP()
    {
        labelSP.text = NounMapper.getShortNumber(GameData.singleTon().playerData.skillSpoint);
    }

    void refreshSkillData()
    {
        // The waiting indicator stays up until the playerSkillData event runs refreshList, which
        // hides it.
        PopViewManager.showWaiting(true);
        PlayerDataRequester.requestPlayerDataByCommand(CommandName.playerSkillData);
    }

    void refreshList()
    {
        PopViewManager.showWaiting(false);
        // Rebuilt from scratch on every data event, so rows follow the current server data and
        // entries that no longer qualify disappear.
        skills = new List<PlayerSkill>();
        foreach (PlayerSkill skill in GameData.singleTon().playerSkillData.playerSkills)
        {
            // get all skill
            if (skillType == -1)
            {
                // List中的技能为没有被镶嵌的
                if (skill.heroID == -1)
                {
                    skills.Add(skill);
                }
            }
            else
            {
                // get skill by type
                if (SkillPrototype.getSkillPrototype(GameData.singleTon().skillPrototype, skill.skillID).skillType == skillType &&
                        skill.heroID == -1)
                {
                    skills.Add(skill);
                }
            }
        }
        skillTable.reloadData();
    }

    /// <summary>
    /// 滑开切换页数
    /// </summary>
    /// <param name="startPos">Start position.</param>
    /// <param name="direction">Direction.</param>
    /// <param name="velocity">Velocity.</param>
    void swipeToTurnPage(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        if (!turningEnable)
        {
            return;
        }

        // Swipes that start in the top or bottom 15% of the screen are ignored; on a
        // 1080-pixel-high screen only starts between 162 and 918 page the table.
        if (startPos.y > Screen.height * 0.85f || startPos.y < Screen.height * 0.15f)
        {
            return;
        }

        if (direction == FingerGestures.SwipeDirection.Left)
        {
            skillTable.nextPage();
        }
        else if (direction == FingerGestures.SwipeDirection.Right)
        {
            skillTable.lastPage();
        }
    }

    void enableTurn()
    {
        turningEnable = true;
    }

    void disableTurn()
    {
        turningEnable = false;
    }

    void chooseTab(int pTab)
    {
        currentTab = pTab;
        skillTable.reset();
        if (pTab == 0)
        {
            skillType = -1;
        }
        else if (pTab == 1)
        {
            skillType = SkillTypeSign.skillTypeMaterial;
        }
        else if (pTab == 2)
        {
            skillType = SkillTypeSign.skillTypeBattle;
        }
        refreshSkillData();
    }

    void sure()
    {
        if (sureEvent != null)
        {
            // Listeners receive the live chosen list, and the view destroys itself right after.
            sureEvent(choosedIndexes);
        }
        Destroy(gameObject);
    }

    void chooseSkill(int pIndex, bool pChoosed)
    {
        currentIndex = pIndex;
        if (pChoosed)
        {
            // The Contains checks make repeated toggles harmless, so a skill is never listed twice
            // and never removed when absent.
            if (!choosedIndexes.Contains(skills[currentIndex].skillIndex))
            {
                choosedIndexes.Add(skills[currentIndex].skillIndex);
            }
        }
        else if (!pChoosed)
        {
            if (choosedIndexes.Contains(skills[currentIndex].skillIndex))
            {
                choosedIndexes.Remove(skills[currentIndex].skillIndex);
            }
        }
        // Reloading recreates the cells, so enable states and the chosen count shown by finishLoad
        // reflect the new selection.
        skillTable.reloadData();
    }

    void checkSkill(int pIndex)
    {
        currentIndex = pIndex;
        PlayerSkill skillInfo = skills[currentIndex];
        disableTurn();
        View_SkillDetail detail = PopViewManager.openView_SkillDetail(skillInfo.skillID, skillInfo.skillLevel, string.Empty, string.Empty, false, false);
        // Placed 100 units further toward negative z than this view so it draws in front; its
        // closeEvent turns swiping back on.
        detail.transform.localPosition = new Vector3(0, 0, transform.localPosition.z - 100);
        detail.closeEvent += enableTurn;
    }

    #region implemented abstract members of Page_Table

    /// <summary>
    /// 返回表格的总数量
    /// </summary>
    /// <returns>The cell count.</returns>
    /// <param name="pPageTable">Table.</param>
    public int numberOfCellInTableView(PageTableView pPageTable)
    {
        return skills.Count;
    }

    /// <summary>
    /// 配置每单元格的内容并返回
    /// </summary>
    /// <returns>The content.</returns>
    /// <param name="pPageTable">Table view.</param>
    /// <param name="pIndex">Index.</param>
    public PageTableViewCell configCellAtIndex(PageTableView pPageTable, int pIndex)
    {
        // Each call instantiates a fresh cell prefab and wires its choose and check events back to
        // this view.
        View_SkillMultipleCell cell = ((GameObject)GameObject.Instantiate(
            Resources.Load("View_UI/View_Skills/View_SkillMultipleChoose/View_SkillMultipleCell"))).GetComponent<View_SkillMultipleCell>();
        cell.configView_SkillMultipleCell(skills[pIndex].skillIndex);
        cell.chooseEvent += chooseSkill;
        cell.checkEvent += checkSkill;
        cell.setChoosed(choosedIndexes.Contains(skills[pIndex].skillIndex));
        // Chosen cells stay toggleable so they can be unchosen, while unchosen cells lock once the
        // limit is met; with maxNumber 5 and 5 chosen, every other cell is disabled.
        if (!cell.isChoosed())
        {
            cell.enableChoose(choosedIndexes.Count >= maxNumber ? false : true);
        }
        return cell;
    }

    public void finishLoad(PageTableView pPageTable, int pNullCount)
    {
        labelChoosed.text = string.Format(Localization.instance.Get("SkillList_AlreadyChoosed"), 
                choosedIndexes.Count, maxNumber);
        // An empty list gives totalPage 0, which is shown as 0/0 instead of a page index.
        if (skillTable.totalPage > 0)
        {
            labelPage.text = skillTable.currentPageIndex + "/" + skillTable.totalPage;
        }
        else
        {
            labelPage.text = "0/0";
        }
    }

    #endregion

}
