/// <summary>
/// The material of goods.
/// </summary>
public struct Items
{
    /// <summary>
    /// Item_id and Item_num are kept as strings, unlike the int IDs and counts used elsewhere.
    /// </summary>
    public string Item_id;
    public int ItemType;
    public string Item_num;

};
