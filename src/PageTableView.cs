/*
 * A horizontal pager that shows a delegate's cells in pages of fixed size. It keeps up to three
 * Page objects: a middle page on screen, and front and back pages built 960 units to the left and
 * right. Turning a page calls appear and disappear on two of them. When the middle page raises
 * finishEvent, reloadData destroys all three and rebuilds them around the new index. setDelegate
 * must run before reloadData, because it supplies the cell source and computes the cell width and
 * start offset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PageTableView : MonoBehaviour
{
    public GameObject nullCell;
    [HideInInspector]public int currentPageIndex;
    [HideInInspector]public int totalPage;
    /// <summary>
    /// The page that reset returns to; setDelegate clamps it to at least 1.
    /// </summary>
    private int initPageIndex = 3;
    private int cellPerPage = 4;
    private PageTableViewDelegate pageDelegate;
    /// <summary>
    /// Set when a turn starts and cleared by delayReloadInvisable (or delayStop). While it is set,
    /// lastPage and nextPage return at once.
    /// </summary>
    private bool isTurning;

    private Page front;
    private Page middle;
    private Page back;

    private float cellWidth;
    private float cellStartPos;

    private void startTurning()
    {
        this.isTurning = true;
    }

    /// <summary>
    /// Called through the middle page's finishEvent. It leaves isTurning set, and the coroutine
    /// that reloadData starts clears it.
    /// </summary>
    private void stopTurning()
    {
        this.reloadData();
    }
    /// <summary>
    /// Waits 0.1 s, then clears the turning flag and rebuilds the pages.
    /// </summary>
    IEnumerator delayStop()
    {
        yield return new WaitForSeconds(0.1f);
        this.isTurning = false;
        this.reloadData();
    }

    /// <summary>
    /// Moves back one page unless already on page 1: it shows the front page, hides the middle one,
    /// and rebuilds when the middle page raises finishEvent. On page 1, if there is more than one
    /// page, an error popup parented to this view is shown instead.
    /// </summary>
    public void lastPage()
    {
        if (this.isTurning)
            return;
        int targetDex = this.currentPageIndex - 1;
        if(targetDex >= 1)
        {
            this.currentPageIndex = targetDex;
            this.startTurning();
            this.middle.finishEvent += this.stopTurning;
            this.front.appear(true);
            this.middle.disappear(false);
        }else if(totalPage > 1)
        {
            PopViewManager.showError(true,Localization.instance.Get("Page_First"), true, false).transform.parent = this.transform;
        }
    }

    /// <summary>
    /// Mirror of lastPage: shows the back page and hides the middle one. Past the last page, if
    /// there is more than one page, it shows the last-page error popup.
    /// </summary>
    public void nextPage()
    {
        if (this.isTurning)
            return;
        int targetDex = this.currentPageIndex + 1;
        if (targetDex <= this.totalPage)
        {
            this.currentPageIndex = targetDex;
            this.startTurning();
            this.middle.finishEvent += this.stopTurning;
            this.back.appear(false);
            this.middle.disappear(true);
        }
        else if(totalPage >1)
        {
            PopViewManager.showError(true,Localization.instance.Get("Page_Last"), true, false).transform.parent = this.transform;
        }
    }

    public void reloadData()
    {
        if(pageDelegate == null)
        {
            Debug.LogError("You haven't assign page delegate yet!!");
            return;
        }
        // Ceiling division: 10 cells at 4 per page give 2 full pages plus a remainder of 2, so
        // totalPage is 3; 8 cells give exactly 2.
        this.totalPage = pageDelegate.numberOfCellInTableView(this)/this.cellPerPage;
        totalPage = (pageDelegate.numberOfCellInTableView(this) - totalPage * cellPerPage) > 0? totalPage+1 : totalPage;
        // Stops a pending side-page build so it cannot add pages to a set that is about to be
        // destroyed.
        this.StopCoroutine("delayReloadInvisable");
        if (this.front != null)
        {
            GameObject.Destroy(this.front.gameObject);
            this.front = null;
        }
        if (this.middle != null)
        {
            GameObject.Destroy(this.middle.gameObject);
            this.middle = null;
        }

        if (this.back != null)
        {
            GameObject.Destroy(this.back.gameObject);
            this.back = null;
        }
        if (this.totalPage > 0)
        {
            // Clamps the index to the last page, e.g. staying on page 3 when cells were removed
            // and only 2 pages remain moves to page 2.
            this.currentPageIndex = this.currentPageIndex >= this.totalPage ? this.totalPage : this.currentPageIndex;
            this.middle = this.newPage("Middle");
            this.loadPage(this.currentPageIndex, this.middle);
            // The neighbouring pages are built 0.05 s later by this coroutine, which also clears
            // isTurning and calls finishLoad.
            this.StartCoroutine("delayReloadInvisable");
        }
        else
        {
            // With no cells, page 1 is filled with nullCell placeholders when one is set, and
            // finishLoad is called at once.
            this.currentPageIndex = 1;
            this.middle = this.newPage("Middle");
            for (int i = 0; i < cellPerPage; i++)
            {
                if (nullCell != null)
                {
                    GameObject cell = GameObject.Instantiate(nullCell) as GameObject;
                    cell.transform.parent = this.middle.transform;
                    cell.transform.localPosition = new Vector3(cellStartPos + i % cellPerPage * cellWidth, 0, 0);
                    cell.transform.localScale = Vector3.one;
                }
            }
            pageDelegate.finishLoad(this, 0);
        }
    }

    IEnumerator delayReloadInvisable()
    {
        yield return new WaitForSeconds(0.05f);
        if (this.currentPageIndex > 1)
        {
            this.front = this.newPage("Front");
            // Placed one full page width (960) to the left; the back page is placed 960 to the
            // right.
            this.front.transform.localPosition = new Vector3(-960, 0, 0);
            this.loadPage(this.currentPageIndex - 1, this.front);
        }

        if (this.currentPageIndex < this.totalPage)
        {
            this.back = this.newPage("Back");
            this.back.transform.localPosition = new Vector3(960, 0, 0);
            this.loadPage(this.currentPageIndex + 1, this.back);
        }
        this.isTurning = false;
        this.pageDelegate.finishLoad(this, 0);
    }

    /// <summary>
    /// Creates an empty GameObject with a Page component as a child of this view, at the local
    /// origin with unit scale.
    /// </summary>
    Page newPage(string pName)
    {
        GameObject nPageObj = new GameObject(pName);
        Page nPage = nPageObj.AddComponent<Page>();
        nPage.transform.parent = this.transform;
        nPage.transform.localPosition = Vector3.zero;
        nPage.transform.localScale = Vector3.one;
        return nPage;
    }

    /// <summary>
    /// Fills one page with cells from startIndex to endIndex-1, and indices past the delegate's
    /// cell count become nullCell placeholders. Example: 10 cells, 4 per page, page 3 gives start
    /// 8, end 12 and nullIndex 2, so cells 8 and 9 come from the delegate and slots 10 and 11 are
    /// placeholders.
    /// </summary>
    void loadPage(int pPageIndex, Page pPage)
    {
        int startIndex = (pPageIndex - 1) * cellPerPage;
        int endIndex = startIndex + cellPerPage;
        int nullIndex = endIndex - pageDelegate.numberOfCellInTableView(this);
        nullIndex = nullIndex > 0 ? nullIndex : 0;
        for (int i = startIndex; i < endIndex; i++)
        {
            if (i < endIndex - nullIndex)
            {
                Debug.Log("start cell position :: " + cellStartPos);
                // The delegate supplies each cell; this view then sets its index and reparents,
                // positions and scales it.
                PageTableViewCell cell = pageDelegate.configCellAtIndex(this, i);
                cell.index = i;
                cell.transform.parent = pPage.transform;
                // i % cellPerPage gives the slot within the page, so cell 9 on page 3 lands in
                // slot 1.
                cell.transform.localPosition = new Vector3(cellStartPos + i % cellPerPage * cellWidth, 0, 0);
                cell.transform.localScale = Vector3.one;
            }
            else
            {
                if (nullCell != null)
                {
                    GameObject cell = GameObject.Instantiate(nullCell) as GameObject;
                    cell.transform.parent = pPage.transform;
                    cell.transform.localPosition = new Vector3(cellStartPos + i % cellPerPage * cellWidth, 0, 0);
                    cell.transform.localScale = Vector3.one;
                }
            }
        }
    }


    /// <summary>
    /// Spreads cellPerPage cells across 960 units centred on the page origin. With 4 per page,
    /// cellWidth is 240 and cellStartPos is 240*0.5*(1-4) = -360, so the slots sit at -360, -120,
    /// 120 and 360.
    /// </summary>
    public void setDelegate(PageTableViewDelegate pDel, int pCellPerPage = 4,int pInitPageIndex = 1)
    {
        this.pageDelegate = pDel;
        this.initPageIndex = Mathf.Clamp(pInitPageIndex, 1, Int32.MaxValue);
        this.currentPageIndex = this.initPageIndex;
        // pCellPerPage must be positive, because reloadData and the width calculation divide by
        // it.
        this.cellPerPage = pCellPerPage;
        this.cellWidth = 960.0f / this.cellPerPage;
        this.cellStartPos = this.cellWidth * 0.5f * (1 - this.cellPerPage);
    }

    /// <summary>
    /// Returns to the initial page without rebuilding; reloadData must be called to show it.
    /// </summary>
    public void reset()
    {
        this.currentPageIndex = this.initPageIndex;
        this.isTurning = false;
    }

}
