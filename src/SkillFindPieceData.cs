/*
 * Holds a found piece's type and piece ID plus the target player and hero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillFindPieceData
{
	public int type;
	public int pieceID;
	public long targetPlayerID;
	public string targetName;
	public int targetHeroID;
}
