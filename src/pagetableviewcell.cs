/*
 * Base component for pager cells, holding the cell's position in the delegate's data;
 * PageTableView sets it when it places the cell.
 */
using UnityEngine;

public class PageTableViewCell : MonoBehaviour
{
    protected int mIndex;

    public int index
    {
        get { return this.mIndex; }
        set { this.mIndex = value; }
    }

}
