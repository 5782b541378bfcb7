/// <summary>
/// table view delegate.
/// </summary>
public interface PageTableViewDelegate
{
    /*  In Pager controller:
         *      return for set content size. 
         * */
    int numberOfCellInTableView(PageTableView pPageTable);

    /* In page controller:
     *      return for set cell in the page. 
     * */
    PageTableViewCell configCellAtIndex(PageTableView pPageTable, int pIndex);

    /* In pager controller*/
    void finishLoad(PageTableView pPageTable, int pNullCount);
}
