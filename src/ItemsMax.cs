/*
 * Bundles a message string with a list of Items; the list is null until it is assigned.
 */
using System.Collections.Generic;


/// <summary>
/// The content of item.
/// </summary>
public struct ItemsMax
{
    public string Msg;

    public List<Items> Itemlist;
};
