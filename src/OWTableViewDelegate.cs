/// <summary>
/// ow table view delegate.
/// </summary>
public interface OWTableViewDelegate
{
    // order from left ->right ,top ->bottom
    int numberOfCellInTableView(UITable table);

    /// <summary>
    /// Paired with numberOfCellInTableView, this has implementers supply the cell for a given index
    /// of the UITable.
    /// </summary>
    OWTableViewCell configCellAtIndex(UITable table, int index);
}
