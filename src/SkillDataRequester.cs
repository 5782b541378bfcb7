/*
 * Static senders for skill commands. Each builds a JSON object with a cmd field and its arguments
 * and sends it with GameData's sendJSON, without waiting for a reply. Recycle and bet requests
 * turn a list of long skill indexes into a JSON array under ids. The find-piece request checks the
 * player's energy before sending anything.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillDataRequester {

	public SkillDataRequester ()
	{
	}
	
	public static void requestSkillAddData(int pHeroID, long pSkillIndex, int pPosition)
	{
		JSONObject _json = new JSONObject ();
		_json.AddField ("cmd", CommandName.skillAddData);
		_json.AddField("heroId", pHeroID);
		_json.AddField("id", pSkillIndex);
		_json.AddField("position", pPosition);
		
		GameData.singleTon ().sendJSON (_json);	
	}
	
	/// <summary>
	/// Sends the same fields as requestSkillAddData; only the command differs.
	/// </summary>
	public static void requestSkillChangeData(int pHeroID, long pSkillIndex, int pPosition)
	{
		JSONObject _json = new JSONObject ();
		_json.AddField ("cmd", CommandName.skillChangeData);
		_json.AddField("heroId", pHeroID);
		_json.AddField("id", pSkillIndex);
		_json.AddField("position", pPosition);
		
		GameData.singleTon ().sendJSON (_json);	
	}
	
	public static void requestSkillUnloadData(int pHeroID, long pSkillIndex)
	{
		JSONObject _json = new JSONObject ();
		_json.AddField ("cmd", CommandName.skillUnloadData);
		_json.AddField("heroId", pHeroID);
		// Unload names the skill with skillPkid instead of id.
		_json.AddField("skillPkid", pSkillIndex);
		
		GameData.singleTon ().sendJSON (_json);	
	}
	
	public static void requestSkillUpgradeData(long pSkillIndex)
	{
		JSONObject _json = new JSONObject ();
		_json.AddField ("cmd", CommandName.skillUpgradeData);
		_json.AddField("pkid", pSkillIndex);
		
		GameData.singleTon ().sendJSON (_json);	
	}
	
	public static void requestSkillRecycleData(List<long> pRecycleIndexes)
	{
		JSONObject _array = new JSONObject (JSONObject.Type.ARRAY);
		for(int i=0; i<pRecycleIndexes.Count; i++)
		{
			// Each index becomes its own numeric JSON element, in list order. An empty list sends
			// an empty array.
			_array.Add(new JSONObject(pRecycleIndexes[i]));
		}
		
		JSONObject _json = new JSONObject ();
		_json.AddField ("cmd", CommandName.skillRecycleData);
		_json.AddField("ids", _array);

		GameData.singleTon ().sendJSON (_json);	
	}
	
	public static void requestSkillRecycleData(long pRecycleIndex)
	{
		List<long> _indexes = new List<long>();
		_indexes.Add(pRecycleIndex);
		// Wraps the one index in a list, so both overloads send the same array form.
		requestSkillRecycleData(_indexes);
	}
	
	public static void requestSkillBetData(int pMode, string pSelection, List<long> pRecycleIndexes)
	{
		JSONObject _array = new JSONObject (JSONObject.Type.ARRAY);
		for(int i=0; i<pRecycleIndexes.Count; i++)
		{
			_array.Add(new JSONObject(pRecycleIndexes[i]));
		}
		
		JSONObject _json = new JSONObject ();
		_json.AddField ("cmd", CommandName.skillBetData);
		_json.AddField("mode", pMode);
		// pSelection is sent as given under select.
		_json.AddField("select", pSelection);
		_json.AddField("ids", _array);

		GameData.singleTon ().sendJSON (_json);	
	}
	
	public static void requestSkillFindPieceData(int pSkillID)
	{
		// With zero or negative energy, the waiting view is hidden, the fast-buy energy tip is
		// shown and no request is sent.
		if(GameData.singleTon().playerData.currentEnergy <= 0)
		{
			PopViewManager.showWaiting(false);
			PopViewManager.ShowFastBuyEnergyTipView(true);
			return;
		}
		
		JSONObject _json = new JSONObject ();
		_json.AddField ("cmd", CommandName.skillFindPieceData);
		_json.AddField("skillId", pSkillID);

		GameData.singleTon ().sendJSON (_json);	
	}
	
	public static void requestSkillMixData(int pSkillID)
	{
		JSONObject _json = new JSONObject ();
		_json.AddField ("cmd", CommandName.skillMixData);
		_json.AddField("skillId", pSkillID);

		GameData.singleTon ().sendJSON (_json);	
	}
}
