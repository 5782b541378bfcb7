/*
 * Looks up a state code's message in GameData's list. The first match wins, and UnKnown State! is
 * returned when none matches.
 */
using System.Collections.Generic;

public class StateCodePrototype
{
	public List<StateCodeItem> stateCodes;
	
	public static string getMessageByCode(int pStateCode)
	{
		foreach(StateCodeItem _stateItem in GameData.singleTon().stateCodePrototype.stateCodes)
		{
			if(_stateItem.stateCode == pStateCode)
			{
				return _stateItem.stateMsg;
			}
		}
		
		return "UnKnown State!";
	}
}
