/*
 * Tracks per-command update flags: the constructor fills updateStateDic with ten CommandName keys,
 * all false, while updateStates keeps its default null. Dictionary.Add throws on a repeated key,
 * so these ten constants must be distinct.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpdateStateData
{
	public List<int> updateStates;
	public Dictionary<int, bool> updateStateDic;

	public UpdateStateData ()
	{
		Dictionary<int, bool> t_dic;

		t_dic = new Dictionary<int, bool> ();
		t_dic.Add (CommandName.arrangeData, false);
		t_dic.Add (CommandName.playerData, false);
		t_dic.Add (CommandName.playerStageData, false);
		t_dic.Add (CommandName.playerHeroData, false);
		t_dic.Add (CommandName.playerHeroSoulData, false);
		t_dic.Add (CommandName.playerEquipmentData, false);
		t_dic.Add (CommandName.playerSkillData, false);
		t_dic.Add (CommandName.playerPieceData, false);
		t_dic.Add (CommandName.playerItemData, false);
		t_dic.Add (CommandName.playerTaskData, false);
		updateStateDic = t_dic;
	}
}
