/*
 * Holds the boss token shop goods and sorts the copy stored in GameData. The parser fills goods in
 * reply order; sort must then be called to order them by their order field.
 */
using System.Collections.Generic;

public class BossTokenShopData
{
    public List<BossTokenGoods> goods;

    /// <summary>
    /// Bubble sort, ascending by order, done in place on GameData's shop list, so bossTokenShopData
    /// must already be set. Example: orders [3, 1, 2] become [1, 3, 2] and then [1, 2, 3] in the
    /// first pass.
    /// </summary>
    public static void sort()
    {
        List<BossTokenGoods> goods = GameData.singleTon().bossTokenShopData.goods;
        for (int i = 0; i < goods.Count; i++)
        {
            // Each pass moves the largest remaining order to the end, so each later pass checks
            // one fewer pair.
            for (int j = 0; j < goods.Count - i - 1; j++)
            {
                // A strict comparison leaves goods with equal order in their original relative
                // order.
                if (goods[j].order > goods[j + 1].order)
                {
                    BossTokenGoods temp = goods[j];
                    goods[j] = goods[j + 1];
                    goods[j + 1] = temp;
                }
            }
        }
        // Assigns the same list object back; the sorting above already changed it in place.
        GameData.singleTon().bossTokenShopData.goods = goods;
    }
}
