/// <summary>
/// Static parsers that turn skill replies into data objects, copying each JSON field into a fresh
/// PlayerSkill or result object. Skill records share one layout: id as a long index plus skillId,
/// heroId, grade, position and, in some replies, isInnate. Only the wrapping key differs from reply
/// to reply.
/// </summary>
public class SkillDataParser {

	public SkillDataParser ()
	{
	}
	
	public static SkillUpdateData parseSkillUpdateData(JSONObject pJson)
	{
		SkillUpdateData _updateData = new SkillUpdateData();
		_updateData.newSkill = new PlayerSkill();
		// Reads the nested skill object. isInnate is not read here, so isTalent keeps its default.
		JSONObject _jsonObj = pJson.GetField("skill");
		// id fills the long skillIndex, while skillId fills the int skillID used by SkillPrototype
		// lookups.
		_updateData.newSkill.skillIndex = _jsonObj.getLong("id");
		_updateData.newSkill.skillID = _jsonObj.getInt("skillId");
		_updateData.newSkill.heroID = _jsonObj.getInt("heroId");
		_updateData.newSkill.skillLevel = _jsonObj.getInt("grade");
		_updateData.newSkill.order = _jsonObj.getInt("position");
		
		return _updateData;
	}
	
	public static SkillAddData parseSkillAddData(JSONObject pJson)
	{
		SkillAddData _addData = new SkillAddData();
		// heroId is read twice: at the top level for the owner, and inside nSkill for the skill
		// itself.
		_addData.heroID = pJson.getInt("heroId");
		_addData.newSkill = new PlayerSkill();
		JSONObject _jsonObj = pJson.GetField("nSkill");
		_addData.newSkill.skillIndex = _jsonObj.getLong("id");
		_addData.newSkill.skillID = _jsonObj.getInt("skillId");
		_addData.newSkill.heroID = _jsonObj.getInt("heroId");
		_addData.newSkill.skillLevel = _jsonObj.getInt("grade");
		_addData.newSkill.order = _jsonObj.getInt("position");
		
		return _addData;
	}
	
	public static SkillChangeData parseSkillChangeData(JSONObject pJson)
	{
		SkillChangeData _changeData = new SkillChangeData();
		_changeData.heroID = pJson.getInt("heroId");
		_changeData.newSkill = new PlayerSkill();
		JSONObject _jsonObj = pJson.GetField("nSkill");
		_changeData.newSkill.skillIndex = _jsonObj.getLong("id");
		_changeData.newSkill.skillID = _jsonObj.getInt("skillId");
		_changeData.newSkill.heroID = _jsonObj.getInt("heroId");
		_changeData.newSkill.skillLevel = _jsonObj.getInt("grade");
		// isInnate arrives as an int and is stored in isTalent unchanged.
		_changeData.newSkill.isTalent = _jsonObj.getInt("isInnate");
		_changeData.newSkill.order = _jsonObj.getInt("position");
		_changeData.oldSkill = new PlayerSkill();
		// The replaced skill sits under oSkill, with the same fields as nSkill.
		JSONObject _jsonObj2 = pJson.GetField("oSkill");
		_changeData.oldSkill.skillIndex = _jsonObj2.getLong("id");
		_changeData.oldSkill.skillID = _jsonObj2.getInt("skillId");
		_changeData.oldSkill.heroID = _jsonObj2.getInt("heroId");
		_changeData.oldSkill.skillLevel = _jsonObj2.getInt("grade");
		_changeData.oldSkill.isTalent = _jsonObj2.getInt("isInnate");
		_changeData.oldSkill.order = _jsonObj2.getInt("position");
		
		return _changeData;
	}
	
	public static SkillUnloadData parseSkillUnloadData(JSONObject pJson)
	{
		SkillUnloadData _skillUnloadData = new SkillUnloadData();
		_skillUnloadData.unloadSkill = new PlayerSkill();
		JSONObject _jsonObj = pJson.GetField("skill");
		// Unload reads the same fields as change, including isInnate.
		_skillUnloadData.unloadSkill.skillIndex = _jsonObj.getLong("id");
		_skillUnloadData.unloadSkill.skillID = _jsonObj.getInt("skillId");
		_skillUnloadData.unloadSkill.heroID = _jsonObj.getInt("heroId");
		_skillUnloadData.unloadSkill.skillLevel = _jsonObj.getInt("grade");
		_skillUnloadData.unloadSkill.isTalent = _jsonObj.getInt("isInnate");
		_skillUnloadData.unloadSkill.order = _jsonObj.getInt("position");
		
		return _skillUnloadData;
	}
	
	public static SkillRecycleData parseSkillRecycleData(JSONObject pJson)
	{
		SkillRecycleData _recycleData = new SkillRecycleData();
		_recycleData.gainSP = pJson.getInt("addPoint");
		// cosumeIds is an array of bare numbers, each read with getLong(). Its length sizes the
		// result, so an empty array gives a zero-length array.
		JSONObject _introobj = pJson.GetField("cosumeIds");
		_recycleData.consumeSkillIndexes = new long[_introobj.list.Count];
		for (int i = 0; i < _introobj.list.Count; i++) {
			JSONObject _jsonObj1 = (JSONObject)_introobj.list[i];
			_recycleData.consumeSkillIndexes[i] = _jsonObj1.getLong();
			
		}
		
		return _recycleData;
	}
	
	public static SkillBetData parseSkillBetData(JSONObject pJson)
	{
		SkillBetData _betData = new SkillBetData();
		
		_betData.result = pJson.getInt("result");
		_betData.mode = pJson.getInt("mode");
		_betData.gainSP = pJson.getInt("addPoint");
		
		JSONObject _introobj = pJson.GetField("cosumeIds");
		_betData.consumeSkillIndexes = new long[_introobj.list.Count];
		for (int i = 0; i < _introobj.list.Count; i++) {
			JSONObject _jsonObj1 = (JSONObject)_introobj.list[i];
			_betData.consumeSkillIndexes[i] = _jsonObj1.getLong();		
		}
		
		_betData.betResult = new BetResult();
		// The dice outcome sits under shakeDice: flag as a string, then the three numbers and
		// their sum as ints.
		JSONObject _jsonObj = pJson.GetField("shakeDice");
		_betData.betResult.result = _jsonObj.getStr("flag");
		_betData.betResult.number1 = _jsonObj.getInt("num1");
		_betData.betResult.number2 = _jsonObj.getInt("num2");
		_betData.betResult.number3 = _jsonObj.getInt("num3");
		_betData.betResult.sum = _jsonObj.getInt("sum");
		
		return _betData;
	}
	
	public static SkillUpgradeData parseSkillUpgradeData(JSONObject pJson)
	{
		SkillUpgradeData _data = new SkillUpgradeData();
		
		// pkid fills skillIndex, the long index that other replies carry as id.
		_data.skillIndex = pJson.getLong("pkid");
		_data.skillLevel = pJson.getInt("grade");
		_data.consumeSP = pJson.getInt("cosumePoint");
		
		return _data;
	}
	
	public static SkillFindPieceData parseSkillFindPieceData(JSONObject pJson)
	{
		SkillFindPieceData _data = new SkillFindPieceData();
		
		_data.type = pJson.getInt("type");
		_data.pieceID = pJson.getInt("debrisId");
		
		// Only type 2 carries a target player; for other types the target fields keep their
		// defaults.
		if(_data.type == 2)
		{
			_data.targetPlayerID = pJson.getLong("tarId");
			_data.targetName = pJson.getStr("tarName");
			_data.targetHeroID = pJson.getInt("heroId");
		}
		
		return _data;
	}
}
