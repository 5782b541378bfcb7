using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// Equipment and skills, as a player taps through them from the main map.
public class GearTests
{
    // A new player on the main map; pSetup prepares the stand-in's player before the role is made; pStart: the servers'
    // start setting ("veteran": a player well into the game, with every gate open).
    static GameSession land(string pAccount, Action<PlayerState, Server> pSetup = null, string pStart = "")
    {
        GameSession session = new GameSession(pStart: pStart);
        // pSetup runs before newPlayer, so an extra hero or changed silver is already in place
        // before the client signs in and makes the role.
        pSetup?.Invoke(session.player(pAccount), session.server);
        // The role's name is the account upper-cased: "eqa" becomes "EQA".
        session.newPlayer(pAccount, pAccount.ToUpper());
        return session;
    }

    // The place of the first spare skill in a skill list, which leaves out the skill pMaskSkillId.
    static string spareSkill(int pMaskSkillId = 0)
    {
        // Skills with pMaskSkillId are filtered out first, and the index of the first skill whose
        // heroID is Pub_AutoID.errorInt is taken. That index counts positions in the filtered
        // list, so it matches a list view that omits the masked skill. With no match the result is
        // "-1". With the default 0, nothing is filtered unless a skill has id 0.
        return GameData.singleTon().playerSkillData.playerSkills.FindAll(s => s.skillID != pMaskSkillId).FindIndex(s => s.heroID == Pub_AutoID.errorInt).ToString();
    }

    static void waitServed(GameSession pSession, string pLogPart)
    {
        // The failure message carries the whole server log, so a missing answer can be told apart
        // from an error answer.
        Assert.True(pSession.runUntil(() => pSession.served(pLogPart)), "not served: " + pLogPart + "\n" + string.Join("\n", pSession.serverLog));
    }

    [Fact]
    public void changingTheLeadingHerosWeaponPutsTheChosenOneOnAndTheOldOneInTheBag()
    {
        using (GameSession session = land("eqa"))
        {
            session.tap("buttonHeroes");
            session.waitFor("button checkButton");
            session.tap("checkButton");
            session.waitFor("view   View_HeroShow");
            session.tap("equipmentSlot_0");
            session.waitFor("view   View_EquipmentDetail");
            session.tap("View_EquipmentDetail(Clone)", "clickLeft");
            session.waitFor("labelName: Blue Steel Blade");
            session.tap("View_EquipmentList(Clone)", "chooseEquipmentByStr", "0");
            waitServed(session, "game <- 6004 codeState 1");
            PlayerState p = session.player("eqa");
            Equip blade = p.equips.Find(e => e.equipId == 3007);
            // The client's slot catches up only on later frames, so it is polled until it holds
            // the blade's id.
            Assert.True(session.runUntil(() => GameObject.Find("equipmentSlot_0").GetComponent<EquipmentSlot>().equipmentIndex == blade.id), session.screen());
            Assert.Equal(p.roleHeroId, blade.heroId);
            long oldSword = p.equips.Find(e => e.equipId == 3001 && e.heroId == 0 && e.id < blade.id).id;
            Assert.True(session.runUntil(() => PlayerEquipmentData.getPlayerEquipmentData(GameData.singleTon().playerEquipmentData, oldSword).heroID == -1));
        }
    }

    [Fact]
    public void aSecondArmyHerosEmptySlotTakesTheChosenWeapon()
    {
        // Hero 1006 gets order 1, which puts it second in the army, behind checkButton#2. The
        // lambda's assigned value is discarded by Action.
        using (GameSession session = land("eqb", (p, server) => p.addHero(server, 1006).order = 1))
        {
            session.tap("buttonHeroes");
            session.waitFor("button checkButton#2");
            session.tap("checkButton#2");
            session.waitFor("labelName: Shield Guard");
            session.tap("equipmentSlot_0");
            session.waitFor("labelName: Blue Steel Blade");
            session.tap("View_EquipmentList(Clone)", "chooseEquipmentByStr", "0");
            // Filling an empty slot is answered under 6002, while the swap in the test above is
            // answered under 6004.
            waitServed(session, "game <- 6002 codeState 1");
            // The equip now carrying heroId 1006 is the weapon just chosen, whose id the slot must
            // show.
            Equip weapon = session.player("eqb").equips.Find(e => e.heroId == 1006);
            Assert.NotNull(weapon);
            Assert.True(session.runUntil(() => GameObject.Find("equipmentSlot_0").GetComponent<EquipmentSlot>().equipmentIndex == weapon.id), session.screen());
        }
    }

    // The equipment list from the main map, its first cell (the blue blade) opened for improving.
    static void improveBlade(GameSession pSession)
    {
        pSession.tap("buttonEquipment");
        pSession.waitFor("labelName: Blue Steel Blade");
        pSession.tap("View_EquipmentList(Clone)", "chooseEquipmentByStr", "0");
        // Each caller taps on from this view: enhance, or the refining tab.
        pSession.waitFor("view   View_EquipmentImprove");
    }

    [Fact]
    public void enhancingRaisesTheLevelForTheSilverOfTheTable()
    {
        using (GameSession session = land("eqc", null, "veteran"))
        {
            improveBlade(session);
            // The cost is read before tapping. The 120 silver for LV.1 to LV.2 takes the veteran's
            // silver to the 9880 awaited below, so it started at 10000.
            Assert.Contains("consumeLabel: -120", session.screen());
            session.tap("viewEnhance", "enhance");
            session.waitFor("newLevelLabel: LV.2");
            session.waitFor("money: 9880");
            Assert.Equal(2, session.player("eqc").equips.Find(e => e.equipId == 3007).grade);
        }
    }

    [Fact]
    public void enhancingWithoutTheSilverShowsTheServersErrorAndKeepsTheLevel()
    {
        // 100 silver is below the 120 the first enhancement costs, so the server answers with an
        // error.
        using (GameSession session = land("eqd", (p, server) => p.silver = 100, "veteran"))
        {
            improveBlade(session);
            session.tap("viewEnhance", "enhance");
            session.waitFor("errorLabel: not enough silver");
            Assert.Equal(1, session.player("eqd").equips.Find(e => e.equipId == 3007).grade);
            // Both the grade and the silver stay as they were after the refusal.
            Assert.Equal(100, session.player("eqd").silver);
        }
    }

    [Fact]
    public void refiningUsesTheChosenMaterialsFromTheBag()
    {
        using (GameSession session = land("eqe", null, "veteran"))
        {
            improveBlade(session);
            // tab_1#2 is the second tab, where refining materials are chosen.
            session.tap("tab_1#2");
            session.waitFor("progressLabel: 0/100");
            session.tap("material_0");
            session.tap("material_0");
            // Each tap on material_0 adds one whetstone worth 10 of the 100 progress, so two taps
            // give 20/100.
            session.waitFor("progressLabel: 20/100");
            session.tap("viewRefine", "sure");
            waitServed(session, "game <- 6007 codeState 1");
            PlayerState p = session.player("eqe");
            Assert.Equal(20, p.equips.Find(e => e.equipId == 3007).refineValue);
            Assert.Equal(3, p.items.Find(i => i.itemId == 80001).count);
            Assert.True(session.runUntil(() => PlayerItemData.getPlayerItemByTypeAndID(GameData.singleTon().playerItemData, ConsumeItemType.refineMaterial, 8001).count == 3));
        }
    }

    // the last whetstones used up leave the bag (13005 reports them gone)
    [Fact]
    public void refiningWithAllTheMaterialsTakesThemOutOfTheBag()
    {
        using (GameSession session = land("eqr", null, "veteran"))
        {
            improveBlade(session);
            session.tap("tab_1#2");
            // Five taps use all five whetstones: 5 × 10 = 50 progress.
            for (int i = 0; i < 5; i++)
            {
                session.tap("material_0");
            }
            session.waitFor("progressLabel: 50/100");
            session.tap("viewRefine", "sure");
            // Afterwards the client's item list holds no 80001 entry at all, while the view still
            // shows a count of 0.
            Assert.True(session.runUntil(() => GameData.singleTon().playerItemData.items.TrueForAll(i => i.itemID != 80001)));
            session.waitFor("countLabel: 0");
        }
    }

    [Fact]
    public void sellingASparePieceGivesHalfItsPriceAndTakesItOffTheList()
    {
        using (GameSession session = land("eqf"))
        {
            session.tap("buttonEquipment");
            session.waitFor("labelName: Blue Steel Blade");
            // checkEquipment opens the piece's detail instead of choosing it. There, clickLeft
            // leads to the sell confirmation awaited next.
            session.tap("View_EquipmentList(Clone)", "checkEquipment", "0");
            session.waitFor("view   View_EquipmentDetail");
            session.tap("View_EquipmentDetail(Clone)", "clickLeft");
            session.waitFor("view   TipSellEquipmentView");
            session.tap("TipSellEquipmentView(Clone)", "sure");
            session.waitFor("view   TipGetFortuneView");
            // The sale's silver is read from the map's money label, 10200 after selling.
            session.waitFor("money: 10200");
            Assert.DoesNotContain(session.player("eqf").equips, e => e.equipId == 3007);
            Assert.True(session.runUntil(() => !session.screen().Contains("labelName: Blue Steel Blade")), session.screen());
        }
    }

    [Fact]
    public void clearingJunkSellsEverySpareWhitePieceOfLevelOne()
    {
        using (GameSession session = land("eqg", null, "veteran"))
        {
            session.tap("buttonEquipment");
            session.waitFor("labelName: Blue Steel Blade");
            // clearTrash with "1" asks to sell the junk, and a confirmation tip must be accepted
            // before anything is sent.
            session.tap("View_EquipmentList(Clone)", "clearTrash", "1");
            session.waitFor("view   TipChooseView");
            session.tap("TipChooseView(Clone)", "sure");
            waitServed(session, "game <- 6006 codeState 1");
            PlayerState p = session.player("eqg");
            Assert.DoesNotContain(p.equips, e => e.heroId == 0 && e.equipId == 3001);
            // Only the spare 3001 pieces go, and the three pieces worn by heroes stay.
            Assert.Equal(3, p.equips.FindAll(e => e.heroId != 0).Count);
            session.waitFor("money: 10050");
        }
    }

    [Fact]
    public void aSkillGoesIntoTheHerosFreeSeatAndIsThenSwappedForAnother()
    {
        using (GameSession session = land("ska"))
        {
            session.tap("buttonHeroes");
            session.waitFor("button checkButton");
            session.tap("checkButton");
            session.waitFor("view   View_HeroShow");
            PlayerState p = session.player("ska");
            // The role's innate talent is masked because the list opened from a seat leaves it
            // out. Without the mask, spareSkill's index would be off by one.
            int talent = p.skills.Find(s => s.heroId == p.roleHeroId && s.isInnate == 1).skillId;
            session.tap("skillSlot_1");
            session.waitFor("labelFunction: SkillList_Choose");
            session.tap("View_SkillList(Clone)", "chooseSkillByStr", spareSkill(talent));
            // A skill going into a free seat is answered under 7002, and the later swap under
            // 7004.
            waitServed(session, "game <- 7002 codeState 1");
            HeroSkill first = p.skills.Find(s => s.heroId == p.roleHeroId && s.position == 1);
            Assert.NotNull(first);
            Assert.True(session.runUntil(() => GameObject.Find("skillSlot_1").GetComponent<SkillSlot>().skillIndex == first.id), session.screen());
            session.tap("skillSlot_1");
            session.waitFor("view   View_SkillDetail");
            session.tap("View_SkillDetail(Clone)", "clickLeft");
            session.waitFor("labelFunction: SkillList_Choose");
            session.tap("View_SkillList(Clone)", "chooseSkillByStr", spareSkill(talent));
            waitServed(session, "game <- 7004 codeState 1");
            HeroSkill second = p.skills.Find(s => s.heroId == p.roleHeroId && s.position == 1);
            Assert.NotEqual(first.id, second.id);
            Assert.Equal(0, first.heroId);
            Assert.True(session.runUntil(() => GameObject.Find("skillSlot_1").GetComponent<SkillSlot>().skillIndex == second.id), session.screen());
        }
    }

    // The skill list from the main map.
    static void skillList(GameSession pSession)
    {
        pSession.tap("buttonSkills");
        // The list waits for "Arrow Rain" as well, since the view shows before its cells are
        // filled.
        pSession.waitFor("view   View_SkillList");
        pSession.waitFor("labelName: Arrow Rain");
    }

    [Fact]
    public void upgradingASkillSpendsTheSkillPointsOfItsLevel()
    {
        using (GameSession session = land("skb", null, "veteran"))
        {
            skillList(session);
            session.tap("View_SkillList(Clone)", "chooseSkillByStr", "0");
            session.waitFor("view   View_SkillUpgrade");
            session.tap("View_SkillUpgrade(Clone)", "upgrade");
            waitServed(session, "game <- 7005 codeState 1");
            session.waitFor("newLevelLabel: LV.2");
            Assert.Equal(480, session.player("skb").skillPoint);
            Assert.True(session.runUntil(() => GameData.singleTon().playerData.skillSpoint == 480));
            // past the fifth level, which the view offers up to the tenth, at the table's step
            for (int level = 3; level <= 6; level++)
            {
                session.tap("View_SkillUpgrade(Clone)", "upgrade");
                session.waitFor("newLevelLabel: LV." + level);
            }
            // The trailing newline pins the label to exactly "+ 0.1", so "+ 0.15" would not match.
            session.waitFor("addValueLabel: + 0.1\n");
            // The cost shown after reaching LV.6 is 120.
            session.waitFor("consumeLabel: -120");
        }
    }

    [Fact]
    public void upgradingWithoutTheSkillPointsShowsTheServersError()
    {
        using (GameSession session = land("skc", null, "veteran"))
        {
            session.player("skc").skillPoint = 0;
            skillList(session);
            session.tap("View_SkillList(Clone)", "chooseSkillByStr", "0");
            session.waitFor("view   View_SkillUpgrade");
            session.tap("View_SkillUpgrade(Clone)", "upgrade");
            session.waitFor("errorLabel: not enough skill points");
            // No skill above grade 1 shows that the refused upgrade changed nothing.
            Assert.DoesNotContain(session.player("skc").skills, s => s.grade > 1);
        }
    }

    [Fact]
    public void recyclingASpareSkillGivesItsSkillPoints()
    {
        using (GameSession session = land("skd"))
        {
            skillList(session);
            int before = session.player("skd").skills.Count;
            session.tap("View_SkillList(Clone)", "checkSkill", spareSkill());
            session.waitFor("view   View_SkillDetail");
            session.tap("View_SkillDetail(Clone)", "clickLeft");
            session.waitFor("view   TipRecycleSkillView");
            session.tap("TipRecycleSkillView(Clone)", "sure");
            session.waitFor("view   TipGetFortuneView");
            // Recycling gives 10 points, and the skill count drops by exactly one.
            Assert.Equal(10, session.player("skd").skillPoint);
            Assert.Equal(before - 1, session.player("skd").skills.Count);
        }
    }

    // The hunt from the main map, the first skill with pieces chosen.
    static void hunt(GameSession pSession)
    {
        // The hunt opens through FunctionManager's method rather than a button tap. It is ready
        // once the first skill with pieces, War Cry, is named.
        pSession.tap("FunctionManager", "openTreasureHuntView");
        pSession.waitFor("labelSkillName: War Cry");
    }

    // with the map shown (its chapters listed), the find's task update is handled and the rob's answer after it
    [Fact]
    public void aFoundPieceKeptByKeepersIsRobbedInAFightPlayedInTheArenaScene()
    {
        using (GameSession session = land("tra"))
        {
            session.tap("land_0", "showMap");
            // The "level01" thing means the map's chapters are listed.
            session.waitFor("thing  level01 (tap)");
            hunt(session);
            session.tap("View_TreasureHunt(Clone)", "findPiece");
            session.waitFor("view   View_TreasureRob");
            Assert.Equal(1, GameData.singleTon().skillFindPieceData.type);
            Assert.Equal(59, session.player("tra").energy);
            session.tap("View_TreasureRob(Clone)", "rob");
            waitServed(session, "game <- 2001 codeState 1");
            // The rob's fight loads scene_04. The client's battle data must already mark it won,
            // since keepers are the opponent here.
            Assert.True(session.runUntil(() => Application.loadedLevelName == "scene_04"));
            Assert.True(GameData.singleTon().battleNPCData.succeed);
            // The board is given 60 seconds because the fight plays out frame by frame.
            session.waitFor("expLabel: EXP + 20", 60);
            // pieces[100007][1] is the second piece slot of skill 100007, now holding one piece.
            Assert.Equal(1, session.player("tra").pieces[100007][1]);
        }
    }

    [Fact]
    public void aHuntWithoutEnergyOffersTheEnergyFastBuy()
    {
        using (GameSession session = land("trn"))
        {
            session.player("trn").energy = 0;
            hunt(session);
            session.tap("View_TreasureHunt(Clone)", "findPiece");
            session.waitFor("view   BuyEnergyTipView");
            Assert.Equal(0, session.player("trn").findCount);
        }
    }

    // Another player, "Holder", has the first piece the player lacks; the hunt finds it with that player.
    static PlayerState findHeldPiece(GameSession pSession, string pOtherAccount)
    {
        PlayerState other = pSession.player(pOtherAccount);
        other.name = "Holder";
        other.createRole(pSession.server, 1003);
        other.pieceCounts(100007)[1] = 1;
        hunt(pSession);
        pSession.tap("View_TreasureHunt(Clone)", "findPiece");
        // The rob view names the holder, which proves the find went to that player.
        pSession.waitFor("labelName: Holder");
        return other;
    }

    [Fact]
    public void aPieceAnotherPlayerHasIsFoundWithThatPlayersNameAndArmyToCheck()
    {
        using (GameSession session = land("trb"))
        {
            PlayerState other = findHeldPiece(session, "trc");
            session.tap("View_TreasureRob(Clone)", "checkPlayer");
            waitServed(session, "game <- 3020 codeState 1");
            Assert.True(session.runUntil(() => GameData.singleTon().checkPlayerData != null));
            Assert.Equal("Holder", GameData.singleTon().checkPlayerData.topPlayer.nickname);
            Assert.Equal(1003, GameData.singleTon().checkPlayerData.topPlayer.heros[0].heroID);
            // Checking the holder loads CheckScene with the holder's army.
            Assert.True(session.runUntil(() => Application.loadedLevelName == "CheckScene"));
        }
    }

    [Fact]
    public void robbingThePlayerWhoHasThePieceMovesItOnlyWhenTheFightIsWon()
    {
        using (GameSession session = land("tre"))
        {
            PlayerState other = findHeldPiece(session, "trf");
            session.tap("View_TreasureRob(Clone)", "rob");
            waitServed(session, "game <- 2002 codeState 1");
            Assert.True(session.runUntil(() => Application.loadedLevelName == "scene_04"));
            // The fight's outcome isn't fixed, so the expected move comes from the client's
            // result: 1 when won, 0 when lost.
            int moved = GameData.singleTon().battlePlayerData.succeed ? 1 : 0;
            Assert.Equal(GameData.singleTon().battleStageDetailData.isVictory, moved);
            Assert.Equal(moved, session.player("tre").pieces[100007][1]);
            // other is read after the fight, so 1 - moved checks that the holder loses the piece
            // only on a win.
            Assert.Equal(1 - moved, other.pieces[100007][1]);
        }
    }

    [Fact]
    public void allPiecesOfASkillMixIntoTheSkill()
    {
        // One piece in each of the first four of eight slots is enough to mix skill 100007.
        using (GameSession session = land("trd", (p, server) => p.pieces[100007] = new[] { 1, 1, 1, 1, 0, 0, 0, 0 }))
        {
            hunt(session);
            session.tap("View_TreasureHunt(Clone)", "mix");
            waitServed(session, "game <- 7008 codeState 1");
            PlayerState p = session.player("trd");
            Assert.Contains(p.skills, s => s.skillId == 100007);
            Assert.Equal(0, p.pieces[100007][0]);
            Assert.True(session.runUntil(() => PlayerPieceData.getPlayerPieceByID(GameData.singleTon().playerPieceData, 100007).piece1Number == 0));
        }
    }
}
