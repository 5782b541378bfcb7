using System.Collections.Generic;
using System.Text.Json.Nodes;
using GameServerStandIn;
using Xunit;

// The requesters no screen calls, called after login as a caller would; each answer
// is read from GameData, where its handler puts it.
public class RequesterTests
{
    static GameSession onMap(string pAccount)
    {
        GameSession session = new GameSession();
        // The role's name is "P" plus the account.
        session.newPlayer(pAccount, "P" + pAccount);
        return session;
    }

    static List<PlayerSkill> skills()
    {
        return GameData.singleTon().playerSkillData.playerSkills;
    }

    [Fact]
    public void aSkillBetPaysTheSpareSkillAndGivesTwiceItsPointsOnARightGuess()
    {
        using (GameSession s = onMap("bet"))
        {
            // A skill with heroID below 0 is spare, and its skillIndex is the one staked.
            long spare = skills().Find(k => k.heroID < 0).skillIndex;
            SkillDataRequester.requestSkillBetData(1, "big", new List<long> { spare });
            Assert.True(s.runUntil(() => GameData.singleTon().skillBetData != null));
            SkillBetData bet = GameData.singleTon().skillBetData;
            // For "big", sum 11 or more gives result 0 and less gives 1: a sum of 12 gives 0, and
            // a sum of 7 gives 1.
            Assert.Equal(bet.betResult.sum >= 11 ? 0 : 1, bet.result);
            // Result 0 pays 20 skill points, and result 1 pays none.
            Assert.Equal(bet.result == 0 ? 20 : 0, bet.gainSP);
            Assert.Equal(new[] { spare }, bet.consumeSkillIndexes);
            // The staked skill leaves the client's list whatever the outcome.
            Assert.True(s.runUntil(() => !skills().Exists(k => k.skillIndex == spare)));
        }
    }

    [Fact]
    public void aChapterPassedWithAllStarsHasBothRewardsAndTheTakenOneGivesItsSilver()
    {
        using (GameSession s = onMap("chap"))
        {
            PlayerState p = s.player("chap");
            JsonObject chapter = s.server.data.prototypeList(4000, "chapters")[0].AsObject();
            // Progress is cleared and each stage of the first chapter set to three stars, so that
            // chapter counts as passed with all stars.
            p.stages.Clear();
            foreach (JsonNode stage in chapter["stages"].AsArray())
            {
                p.stages.Add(new StageProgress { stageId = Session.readInt(stage.AsObject(), "id"), starCount = 3 });
            }
            StageDataRequester.requestStageRewardData();
            Assert.True(s.runUntil(() => GameData.singleTon().stageRewardData != null));
            // The reward list starts with chapter 1's reward not yet taken.
            Assert.False(StageRewardData.getStageRewardByChapterID(1).hasTaken);
            StageDataRequester.requestStageNormalRewardData();
            StageDataRequester.requestStageAllStarRewardData();
            Assert.True(s.runUntil(() => GameData.singleTon().stageAllStarRewardData != null && GameData.singleTon().stageNormalRewardData != null));
            // The all-star reward of chapter 1 is rewardID 11.
            Assert.Equal(11, GameData.singleTon().stageAllStarRewardData.rewardID);
            StageDataRequester.requestStageTakeRewardData(GameData.singleTon().stageNormalRewardData.rewardID);
            // Taking the normal reward shows its silver on the map: 15000.
            s.waitFor("money: 15000");
        }
    }

    [Fact]
    public void theWorshipCheckGivesTheContributionAndTheDaysWorships()
    {
        using (GameSession s = onMap("wors"))
        {
            ArenaDataRequester.requestCheckGodData();
            Assert.True(s.runUntil(() => GameData.singleTon().checkGodData != null));
            Assert.Equal(3, GameData.singleTon().checkGodData.normalCount);
            Assert.Equal(s.player("wors").jungong, GameData.singleTon().checkGodData.currentContribution);
        }
    }

    [Fact]
    public void anUnequippedPieceIsLeftSpare()
    {
        using (GameSession s = onMap("unle"))
        {
            // A worn piece has heroID above 0, and after the unload the same equipmentIndex is
            // polled until its heroID drops below 0.
            PlayerEquipment worn = GameData.singleTon().playerEquipmentData.playerEquipments.Find(e => e.heroID > 0);
            EquipmentDataRequester.requestEquipmentUnloadData(worn.heroID, worn.equipmentIndex);
            Assert.True(s.runUntil(() => GameData.singleTon().playerEquipmentData.playerEquipments.Find(e => e.equipmentIndex == worn.equipmentIndex).heroID < 0));
        }
    }

    [Fact]
    public void anUnequippedSkillIsLeftSpare()
    {
        using (GameSession s = onMap("unls"))
        {
            // a hero's second seat takes a spare skill first (a new army's heroes have their talents only)
            int heroId = skills().Find(k => k.heroID > 0).heroID;
            // The spare skill must not share a skillID with one the hero already holds.
            long spare = skills().Find(k => k.heroID < 0 && !skills().Exists(h => h.heroID == heroId && h.skillID == k.skillID)).skillIndex;
            // It goes into seat 1, and the unload later returns it to heroID below 0.
            SkillDataRequester.requestSkillAddData(heroId, spare, 1);
            Assert.True(s.runUntil(() => skills().Find(k => k.skillIndex == spare).heroID == heroId));
            SkillDataRequester.requestSkillUnloadData(heroId, spare);
            Assert.True(s.runUntil(() => skills().Find(k => k.skillIndex == spare).heroID < 0));
        }
    }

    [Fact]
    public void theOrderReCheckChecksTheOrderNotYetReceived()
    {
        using (GameSession s = onMap("veri"))
        {
            // The recharge list is loaded after login, so its first item can be ordered.
            Assert.True(s.runUntil(() => GameData.singleTon().rechargeData != null));
            RequestRecharge.RequestCreateOrder("", "", "", GameData.singleTon().rechargeData.items[0].Id);
            // A non-empty NewOrderID means the order was created, so the verify call has an order
            // to check.
            Assert.True(s.runUntil(() => !string.IsNullOrEmpty(GameData.singleTon().rechargeData.NewOrderID)));
            RequestRecharge.RequestVerify();
            Assert.True(s.runUntil(() => s.served("game <- 20002 codeState 1")));
        }
    }
}
