using System.Collections.Generic;

public class ConsumedItemPrototype
{
	public List<ConsumedItemData> consumedItems;
	public ConsumedItemPrototype ()
	{
	}

    /// <summary>
    /// 根据ID获取道具数据
    /// </summary>
    /// <returns>The consumed item prototype.</returns>
    /// <param name="pConsumedItemID">P consumed item I.</param>
    public static ConsumedItemData getConsumedItemPrototype(int pConsumedItemID)
    {
        foreach (ConsumedItemData t in GameData.singleTon().consumedItemPrototype.consumedItems)
        {
            if (t.consumedItemID == pConsumedItemID)
            {
                return t;
            }
        }
        
        return default(ConsumedItemData);
    }

    /// <summary>
    /// 根据类型和品质获取道具信息
    /// </summary>
    /// <returns>The consumed item prototype by type.</returns>
    /// <param name="pConsumeType">P consume type.</param>
    /// <param name="pPrototypeID">P prototype I.</param>
    public static ConsumedItemData getConsumedItemPrototypeByType(ConsumeItemType pConsumeType, int pPrototypeID)
    {
        foreach (ConsumedItemData t in GameData.singleTon().consumedItemPrototype.consumedItems)
        {
            if (t.type == pConsumeType && t.prototypeID == pPrototypeID)
            {
                return t;
            }
        }

        return default(ConsumedItemData);
    }
}
