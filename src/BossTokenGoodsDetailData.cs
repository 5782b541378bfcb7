/*
 * Goods ID with its list of detail text lines.
 */
using System.Collections.Generic;

public class BossTokenGoodsDetailData
{
    public int bossTokenGoodsID;
    public List<string> detailMessages;
}
