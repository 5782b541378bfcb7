   /// <summary>
   /// 道具类型
   /// </summary>
public enum ItemType 
   {
           /// <summary>
           /// The values are not sequential: privilege is 101 although it is listed second, 2 and 3
           /// are unused, and destination, merit and glory start at 10000.
           /// </summary>
           fortune        = 1	,
           
		   privilege		=	101	,
		
           skill			= 	4	,
           
           piece			=	5	,
           
		   equipment		=	6	,
           
		   hero				= 	7	,
		   
           heroSoul			=	8	,
           
		   consumeItem		=	9	,
		   
		   destination		=	10000	,
		   
		   merit			=	10001	,
		   
           glory			=	10002	,
		  
};
