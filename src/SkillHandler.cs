/*
 * Some skill handlers ignore the payload and only call callEvent: add, change, mix and unload. The
 * others parse it with SkillDataParser into GameData and, for recycle and update, apply the result
 * to playerSkillData before callEvent. Recycling removes each consumed skill and shows the SP
 * gained, and updating writes the new skill into the list.
 */
using UnityEngine;

public class SkillAddDataHandler : BaseHandler
{
    public SkillAddDataHandler()
    {
    }
    
    public override void handleJson(int tCmd, string tJsonData)
    {
        GameData.singleTon().callEvent(tCmd);
    }
}

public class SkillBetDataHandler : BaseHandler
{
    public SkillBetDataHandler()
    {
    }
    
    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().skillBetData = SkillDataParser.parseSkillBetData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class SkillChangeDataHandler : BaseHandler
{
    public SkillChangeDataHandler()
    {
    }
    
    public override void handleJson(int tCmd, string tJsonData)
    {
        GameData.singleTon().callEvent(tCmd);
    }
}

public class SkillFindPieceDataHandler : BaseHandler
{
    public SkillFindPieceDataHandler()
    {
    }
    
    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().skillFindPieceData = SkillDataParser.parseSkillFindPieceData(recData);
        GameData.singleTon().callEvent(tCmd);
    }
}

public class SkillMixDataHandler : BaseHandler
{
    public SkillMixDataHandler()
    {
    }
    
    public override void handleJson(int tCmd, string tJsonData)
    {
        GameData.singleTon().callEvent(tCmd);
    }
}

public class SkillRecycleDataHandler : BaseHandler
{
    public SkillRecycleDataHandler()
    {
    }
    
    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().skillRecycleData = SkillDataParser.parseSkillRecycleData(recData);
        
        // Each index in consumeSkillIndexes is deleted in turn. The list is passed by ref, so a
        // delete can replace the playerSkillData reference itself. An empty index list deletes
        // nothing, but the SP tip below still shows.
        foreach (long skillIndex in GameData.singleTon().skillRecycleData.consumeSkillIndexes) {
            PlayerSkillData.deletePlayerSkillOfIndex(ref GameData.singleTon().playerSkillData, skillIndex);
        }

        // The waiting indicator is hidden, and then the tip shows gainSP from the same reply. Both
        // happen before callEvent.
        PopViewManager.showWaiting(false);
        PopViewManager.showTipGetFortune(FortuneType.sp, GameData.singleTon().skillRecycleData.gainSP);

        GameData.singleTon().callEvent(tCmd);
    }
}

public class SkillUnloadDataHandler : BaseHandler
{
    public SkillUnloadDataHandler()
    {
    }
    
    public override void handleJson(int tCmd, string tJsonData)
    {
        GameData.singleTon().callEvent(tCmd);
    }
}

public class SkillUpdateDataHandler : BaseHandler
{
    public SkillUpdateDataHandler()
    {
    }
    
    public override void handleJson(int tCmd, string tJsonData)
    {
        JSONObject recData = new JSONObject();
        recData.ParseJson(tJsonData);
        GameData.singleTon().skillUpdateData = SkillDataParser.parseSkillUpdateData(recData);
        
        // newSkill from the reply is applied through a ref argument, so updatePlayerSkill may swap
        // in a new playerSkillData object. Listeners reached by callEvent then see the result.
        PlayerSkillData.updatePlayerSkill(ref GameData.singleTon().playerSkillData, GameData.singleTon().skillUpdateData.newSkill);
        GameData.singleTon().callEvent(tCmd);
    }
}
