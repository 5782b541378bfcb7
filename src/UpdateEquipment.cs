 /// <summary>
 /// 更新装备
 /// </summary>
 public struct UpdateEquipment
 {
	   // 刷新的命令
	   public int updateCommand;
	
	   // 刷新的新装备的数值
       public PlayerEquipment playerEquipment;

	   // 刷新的装备的索引
       public long playerEquipmentIndex;
};
