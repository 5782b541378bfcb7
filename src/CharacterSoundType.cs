/// <summary>
/// Voice categories for characters: the male values occupy 0 to 4 and the female values 5 to 7.
/// </summary>
public enum CharacterSoundType 
  {
   	Male_Young		=	0	,	//	少年
   	Male_Midlife	=	1	,	//	中年
   	Male_Old		=	2	,	//	老年
   	Male_Muscle		=	3	,	//	肌肉男
   	Male_Gentle		=	4	,	//	暖男
   	Female_Loli		=	5	,	//	萝莉
   	Female_Mature	=	6	,	//	成熟
   	Female_Sexy		=	7	,	//	性感
};
