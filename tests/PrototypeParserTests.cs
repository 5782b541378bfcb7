/*
 * Parses a stage answer with JSONObject and checks what PrototypeParser.parseStagePrototype builds
 * from it. Chapters and stages come out sorted by id, and stages are split by stage_stype into
 * stages and stages_2. maxCount and drops are carried over as maxChallengeCount and dropItems.
 */
using Xunit;

public class PrototypeParserTests
{
    // A stage answer as the server sends it: chapters and stages out of order, normal (stage_stype 1) and elite stages mixed.
    const string stageAnswer = "{\"cmd\":4000,\"codeState\":1,\"chapters\":[" +
        "{\"id\":2,\"name\":\"B\",\"stages\":[{\"id\":201,\"stage_stype\":1,\"name\":\"b1\",\"sceneName\":\"scene_02\",\"drops\":[]}]}," +
        "{\"id\":1,\"name\":\"A\",\"stages\":[" +
        "{\"id\":103,\"stage_stype\":1,\"name\":\"a3\",\"sceneName\":\"scene_01\",\"maxCount\":5,\"drops\":[{\"itemId\":1000010,\"count\":2}]}," +
        "{\"id\":101,\"stage_stype\":1,\"name\":\"a1\",\"sceneName\":\"scene_01\",\"drops\":[]}," +
        "{\"id\":151,\"stage_stype\":2,\"name\":\"e1\",\"sceneName\":\"scene_03\",\"drops\":[]}]}]}";

    [Fact]
    public void stageAnswerBecomesSortedChaptersWithNormalAndEliteTables()
    {
        JSONObject json = new JSONObject();
        json.ParseJson(stageAnswer);
        StagePrototype proto = PrototypeParser.parseStagePrototype(json);

        // Chapter 2 comes first in the answer but second in the result.
        Assert.Equal(new[] { 1, 2 }, proto.chapters.ConvertAll(c => c.chapterID));
        Chapter first = proto.chapters[0];
        // Stages 103 and 101 are reordered to 101, 103, and elite stage 151 is kept out of this
        // list.
        Assert.Equal(new[] { 101, 103 }, first.stages.ConvertAll(s => s.stageID));
        Assert.Equal(151, Assert.Single(first.stages_2).stageID);
        Stage a3 = first.stages[1];
        Assert.Equal("scene_01", a3.sceneName);
        // maxCount 5 becomes maxChallengeCount, and a3 is found at index 1 only because of the
        // sort.
        Assert.Equal(5, a3.maxChallengeCount);
        Assert.Equal(1000010, Assert.Single(a3.dropItems).itemID);
    }
}
