/*
 * Exam activity on the client: the requesters send command messages through the shared GameData
 * sender, and the parser maps server JSON keys onto plain records. Only the answer request carries
 * values beyond the cmd field. Response keys often differ from field names, e.g. "op1" to option1,
 * "error" to wrongCount, "status" to result and "refineId" to refineMatID. Several of the record
 * types declare no fields.
 */
using System;

public class ActivityExamAnswerAllData
{
}

public class ActivityExamAnswerData
{
    public int result;
    public String message;
}

public class ActivityExamCheckData {
}

public class ActivityExamCheckQuestionData
{
    public String question;
    public String option1;
    public String option2;
    public String option3;
    public String option4;
    public int rightCount;
    public int wrongCount;
    public int answeredCount;
    public int leftCount;
}

public class ActivityExamDataParser
{
    /// <summary>
    /// Reads the question text, four option strings and four progress counters; the keys right,
    /// error, answer and left fill rightCount, wrongCount, answeredCount and leftCount.
    /// </summary>
    public static ActivityExamCheckQuestionData parseActivityExamCheckQuestionData(JSONObject pJson) {
        ActivityExamCheckQuestionData data = new ActivityExamCheckQuestionData() {
            question = pJson.getStr("question"),
            option1 = pJson.getStr("op1"),
            option2 = pJson.getStr("op2"),
            option3 = pJson.getStr("op3"),
            option4 = pJson.getStr("op4"),
            rightCount = pJson.getInt("right"),
            wrongCount = pJson.getInt("error"),
            answeredCount = pJson.getInt("answer"),
            leftCount = pJson.getInt("left")
        };

        return data;
    }

    /// <summary>
    /// The server's status integer is stored as result, next to the returned message text.
    /// </summary>
    public static ActivityExamAnswerData parseActivityExamAnswerData(JSONObject pJson) {
        ActivityExamAnswerData data = new ActivityExamAnswerData() {
            result = pJson.getInt("status"),
            message = pJson.getStr("message")
        };

        return data;
    }

    /// <summary>
    /// Only two values are read from the result reply: the silver amount and the count of right
    /// answers.
    /// </summary>
    public static ActivityExamResultData parseActivityExamResultData(JSONObject pJson) {
        ActivityExamResultData data = new ActivityExamResultData() {
            silver = pJson.getInt("silver"),
            rightCount = pJson.getInt("right")
        };

        return data;
    }

    /// <summary>
    /// Reward preview: silver and gold amounts, plus an ID and count pair for the refine material
    /// and another for the skill.
    /// </summary>
    public static ActivityExamShowRewardData parseActivityExamShowRewardData(JSONObject pJson) {
        ActivityExamShowRewardData data = new ActivityExamShowRewardData() {
            silver = pJson.getInt("silver"),
            gold = pJson.getInt("gold"),
            refineMatID = pJson.getInt("refineId"),
            refineMatCount = pJson.getInt("refineCount"),
            skillID = pJson.getInt("skillId"),
            skillCount = pJson.getInt("skillCount")
        };

        return data;
    }
}

/// <summary>
/// Each request builds a JSON object whose cmd field selects the server operation and hands it to
/// GameData's sender.
/// </summary>
public class ActivityExamDataRequester
{
    public static void requestActivityExamCheckData() {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("cmd", CommandName.ActivityExamCheckData);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestActivityExamAnswerAllData() {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("cmd", CommandName.ActivityExamAnswerAllData);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestActivityExamCheckQuestionData() {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("cmd", CommandName.ActivityExamCheckQuestionData);
        GameData.singleTon().sendJSON(json);
    }

    /// <summary>
    /// Adds the caller's type and option integers beside cmd; neither value is range-checked here.
    /// </summary>
    public static void requestActivityExamAnswerData(int pType, int pOption) {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("cmd", CommandName.ActivityExamAnswerData);
        json.AddField("type", pType);
        json.AddField("option", pOption);
        GameData.singleTon().sendJSON(json);
    }

    public static void requestActivityExamGetRewardData() {
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("cmd", CommandName.ActivityExamGetRewardData);
        GameData.singleTon().sendJSON(json);
    }
}

public class ActivityExamGetRewardData
{
}

public class ActivityExamResultData
{
    public int silver;
    public int rightCount;
}

public class ActivityExamShowRewardData
{
    public int silver;
    public int gold;
    public int refineMatID;
    public int refineMatCount;
    public int skillID;
    public int skillCount;
}
