/*
 * Turns server JSON payloads into in-memory prototype tables, with one static parse method per
 * table. Each method creates its result, gives its lists fresh instances, then walks the JSON
 * array under a fixed key and copies fields row by row. Output order therefore follows the
 * payload, except where a method sorts rows (stages, chapters) or buckets them (glory, tasks).
 * Nested arrays such as hero relations, reincarnations, skill grades and experience curves are
 * parsed inline or through small helpers. prototypeKeyPrefix is also read by PrototypeRequester to
 * build the PlayerPrefs key of a stored payload.
 */
using System.Collections.Generic;

public class PrototypeParser
{
    public static string prototypeVersionKey = "PrototypeVersionKey";
    /// <summary>
    /// Joined with a command number to form a PlayerPrefs key, e.g. command 12 gives
    /// "Prototype_12", in PrototypeRequester.requestPrototypeFromLocal.
    /// </summary>
    public static string prototypeKeyPrefix = "Prototype_";

    public static bool isJingYing = false; 

    /// <summary>
    /// 解析原型数据表的版本数据
    /// </summary>
    /// <returns>The prototype version data.</returns>
    /// <param name="pJson">P json.</param>
    public static PrototypeVersionData parsePrototypeVersionData(JSONObject pJson)
    {
        PrototypeVersionData data = new PrototypeVersionData();

        // The version is read as a long and compared as a whole number; the update flag stays an
        // int exactly as sent.
        data.prototypeVersion = pJson.getLong("prototypesVersion");
        data.needUpdate = pJson.getInt("update");

        data.prototypeCommands = new List<int>();

        JSONObject commandList = pJson.GetField("prototypesCmdList", JSONObject.Type.NULL);
        // Each entry is a bare integer read with the no-key getInt overload, and the commands are
        // kept in payload order.
        foreach (JSONObject jsonObject in commandList.list)
        {
            data.prototypeCommands.Add(jsonObject.getInt());
        }

        return data;
    }

    /// <summary>
    /// 解析关卡原型数据
    /// </summary>
    public static StagePrototype parseStagePrototype(JSONObject pJson)
    {
        // Builds chapters whose stages are split into two lists by stage_stype. Both stage lists
        // and the chapter list are kept ascending by ID through insertion, so the order of the
        // payload does not matter.
        StagePrototype stageProto = new StagePrototype();

        JSONObject chapterList = pJson.GetField("chapters", JSONObject.Type.NULL);
        // Only the capacity is preset here; the list still starts empty and grows through the
        // sorted insertion at the end of each chapter.
        stageProto.chapters = new List<Chapter>(chapterList.list.Count);

        foreach (JSONObject c_jsonObject in chapterList.list)
        {
            Chapter chapter;
            chapter = new Chapter();

            chapter.chapterID = c_jsonObject.getInt("id");
            chapter.chapterName = c_jsonObject.getStr("name");

            JSONObject stageList = c_jsonObject.GetField("stages", JSONObject.Type.NULL);
            // Both stage lists are created for every chapter, so either one may stay empty but
            // neither is null.
            chapter.stages = new List<Stage>();
            chapter.stages_2 = new List<Stage>();
            foreach (JSONObject s_jsonObject in stageList.list)
            {
                Stage stage;
                stage = new Stage();
                stage.stageID = s_jsonObject.getInt("id");
                stage.stage_stype = s_jsonObject.getInt("stage_stype");
                // The raw int is cast to StageType without a range check, so a value the enum does
                // not name is kept as an unnamed enum value.
                stage.stageType = (StageType)s_jsonObject.getInt("type");
                stage.stageName = s_jsonObject.getStr("name");
                stage.sceneName = s_jsonObject.getStr("sceneName");
                stage.bossIcon = s_jsonObject.getStr("icon");
                stage.bossModelID = s_jsonObject.getInt("modelId");
                stage.stageDescription = s_jsonObject.getStr("des");
                stage.rewardGold = s_jsonObject.getInt("rewardGold");
                stage.rewardExp = s_jsonObject.getInt("rewardExp");
                stage.resetGold = s_jsonObject.getInt("resetGolden");
                stage.consume = s_jsonObject.getInt("cosume");
                stage.maxChallengeCount = s_jsonObject.getInt("maxCount");

                stage.dropItems = new List<DropItem>();

                // Each drop row becomes a DropItem holding an item ID and a count, kept in payload
                // order.
                JSONObject d_jsonList = s_jsonObject.GetField("drops", JSONObject.Type.NULL);
                foreach (JSONObject planObject in d_jsonList.list)
                {
                    DropItem dropItem = new DropItem();
                    dropItem.count = planObject.getInt("count");
                    dropItem.itemID = planObject.getInt("itemId");

                    stage.dropItems.Add(dropItem);
                }

                /* 精英模式下， 关卡数据根据类型不同分表存放   */
                bool isAdd = false;
                bool isAdd_2 = false;
                // stage_stype 1 goes to stages; every other value, including 0, goes to stages_2.
                if (stage.stage_stype == 1)
                {
                    // Insertion sort by stageID: the new stage goes in front of the first stage
                    // with a larger ID. For IDs arriving as 3, 1, 2: [3], then 1 goes before 3 to
                    // give [1, 3], then 2 passes 1 and goes before 3 to give [1, 2, 3].
                    for (int i = 0; i < chapter.stages.Count; i++)
                    {
                        Stage itemStage = chapter.stages[i];
                        // Using <= lets equal IDs pass, so a duplicate stageID lands after the
                        // stages already holding it and earlier rows keep their place.
                        if (itemStage.stageID <= stage.stageID)
                        {
                            isAdd = false;
                            continue;
                        }
                        else
                        {
                            chapter.stages.Insert(i, stage);
                            isAdd = true;
                            break;
                        }
                    }
                    // The flag is false when no larger ID was found, including when the list is
                    // empty, so the stage is appended at the end.
                    if (!isAdd)
                    {
                        chapter.stages.Add(stage);
                    }
                }
                else
                {
                    // This is the same sorted insertion for the second list. The missing continue
                    // changes nothing, because the flag assignment is the last statement of that
                    // branch.
                    for (int i = 0; i < chapter.stages_2.Count; i++)
                    {
                        Stage itemStage = chapter.stages_2[i];
                        if (itemStage.stageID <= stage.stageID)
                        {
                            isAdd_2 = false;
                        }
                        else
                        {
                            chapter.stages_2.Insert(i, stage);
                            isAdd_2 = true;
                            break;
                        }
                    }
                    if (!isAdd_2)
                    {
                        chapter.stages_2.Add(stage);
                    }
                }

                              
            }

            // The chapter is placed only after all of its stages have been sorted, using the same
            // insertion on chapterID. For example, chapters arriving 2, 1 end as [1, 2], and a
            // duplicate chapterID goes after the existing one.
            bool isChapterAdd = false;
            for (int i = 0; i < stageProto.chapters.Count; i++)
            {
                Chapter itemChapter = stageProto.chapters[i];
                if (itemChapter.chapterID <= chapter.chapterID)
                {
                    isChapterAdd = false;
                    continue;
                }
                else
                {
                    stageProto.chapters.Insert(i, chapter);
                    isChapterAdd = true;
                    break;
                }
            }
            if (!isChapterAdd)
            {
                stageProto.chapters.Add(chapter);
            }
        }
        return stageProto;
    }

    /// <summary>
    /// 解析英雄缘分数据
    /// </summary>
    public static HeroRelationship parseHeroRelationship(JSONObject pJson)
    {
        // Called for each entry of a hero's relations array; it reads only the id, name and
        // description of the entry.
        HeroRelationship relationship = new HeroRelationship()
        {
            relationID = pJson.getInt("id"),
            relationName = pJson.getStr("name"),
            relationDescription = pJson.getStr("des")
        };

        return relationship;
    }

    /// <summary>
    /// 解析英雄转生数据
    /// </summary>
    public static HeroReincarnate parseHeroReincarnate(JSONObject pJson)
    {
        // Builds one row per reincarnation level. The row holds the hero level and the rune and
        // card counts it needs, plus two pairs of skill ID and skill level.
        HeroReincarnate reincarnate = new HeroReincarnate()
        {
            level = pJson.getInt("reincarnLevel"),
            requiredHeroLevel = pJson.getInt("needHeroLevel"),
            soldierRune = pJson.getInt("needBingfu"),
            heroRune = pJson.getInt("needWujiangling"),
            masterRune = pJson.getInt("needZhugongling"),
            reincarnateCard = pJson.getInt("needZhuanshengka"),
            criticalValue = pJson.getInt("critValue"),
            monsterSkillID = pJson.getInt("beastSkillId"),
            monsterSkillLevel = pJson.getInt("beastSkillLevel"),
            counterAttackSkillID = pJson.getInt("fanjiSkillId"),
            counterAttackSkillLevel = pJson.getInt("fanjiSkillLevel")
        };

        return reincarnate;
    }

    /// <summary>
    /// 解析英雄数据
    /// </summary>
    /// <returns>The hero prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static HeroPrototype parseHeroPrototype(JSONObject pJson)
    {
        // One HeroData is built per entry of the heros array, each with its nested relation and
        // reincarnation lists.
        HeroPrototype hero = new HeroPrototype();
        JSONObject heroList = pJson.GetField("heros", JSONObject.Type.NULL);
        hero.heros = new List<HeroData>(heroList.list.Count);

        foreach (JSONObject h_jsonObject in heroList.list)
        {
            HeroData heroData;
            heroData = new HeroData();
            heroData.heroID = h_jsonObject.getInt("id");
            heroData.heroName = h_jsonObject.getStr("name");
            heroData.heroDescription = h_jsonObject.getStr("des");
            heroData.modelID = h_jsonObject.getInt("modelId");
            heroData.talentSkillID = h_jsonObject.getInt("defaultSkillId");
            heroData.expID = h_jsonObject.getInt("expId");
            heroData.imageName = h_jsonObject.getStr("icon");
            heroData.country = h_jsonObject.getInt("country");
            // The color key fills quality, which is the value ItemPrototype.getQualityByID returns
            // for hero and heroSoul items.
            heroData.quality = h_jsonObject.getInt("color");
            heroData.recruitRequiredSoulCount = h_jsonObject.getInt("recruitNeedSoul");
            heroData.initialHP = h_jsonObject.getInt("hp");
            // Each stat pairs an int base with a float addition; the MP pair is read from the wl
            // keys.
            heroData.additionHP = h_jsonObject.getFloat("hpAddtion");
            heroData.initialMP = h_jsonObject.getInt("wl");
            heroData.additionMP = h_jsonObject.getFloat("wlAddtion");
            heroData.initialAP = h_jsonObject.getInt("ap");
            heroData.additionAP = h_jsonObject.getFloat("apAddtion");
            heroData.initialDP = h_jsonObject.getInt("dp");
            heroData.additionDP = h_jsonObject.getFloat("dpAddtion");

            /* 解析缘分数据  */
            heroData.relationships = new List<HeroRelationship>();
            // relations and reincarnList are parsed per hero through the two helpers above, and
            // both keep payload order.
            JSONObject relationshipList = h_jsonObject.GetField("relations", JSONObject.Type.NULL);
            foreach (JSONObject r_jsonObject in relationshipList.list)
            {
                heroData.relationships.Add(parseHeroRelationship(r_jsonObject));
            }
            /* 解析英雄转生数据   */
            heroData.reincarnates = new List<HeroReincarnate>();
            JSONObject reincarnateList = h_jsonObject.GetField("reincarnList", JSONObject.Type.NULL);
            foreach (JSONObject r_jsonObject in reincarnateList.list)
            {
                heroData.reincarnates.Add(parseHeroReincarnate(r_jsonObject));
            }

            hero.heros.Add(heroData);
        }

        return hero;

    }

    /// <summary>
    /// 解析设备数据
    /// </summary>
    /// <returns>The equipment prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static EquipmentPrototype parseEquipmentPrototype(JSONObject pJson)
    {
        EquipmentPrototype equipment = new EquipmentPrototype();
        // One EquipmentData is built per entry of the equips array, in payload order.
        JSONObject euqipmentList = pJson.GetField("equips", JSONObject.Type.NULL);
        equipment.equipments = new List<EquipmentData>(euqipmentList.list.Count);

        foreach (JSONObject h_jsonObject in euqipmentList.list)
        {
            EquipmentData equipmentData;
            equipmentData = new EquipmentData();
            equipmentData.equipmentID = h_jsonObject.getInt("id");
            equipmentData.equipmentName = h_jsonObject.getStr("name");
            equipmentData.equipmentDescription = h_jsonObject.getStr("des");
            equipmentData.iconName = h_jsonObject.getStr("icon");
            equipmentData.quality = h_jsonObject.getInt("color");
            // type becomes equipmentType, which ItemPrototype.getTypeStringByID maps 0, 1 and 2 to
            // the weapon, armor and ornament labels.
            equipmentData.equipmentType = h_jsonObject.getInt("type");
            equipmentData.costMoney = h_jsonObject.getInt("silver");
            equipmentData.initialValue = h_jsonObject.getInt("value");
            // additionValue is the only float field; refineAddition is read as an int.
            equipmentData.additionValue = h_jsonObject.getFloat("addtion");
            equipmentData.refineAddition = h_jsonObject.getInt("refineAddtion");

            equipment.equipments.Add(equipmentData);
        }

        return equipment;
    }

    /// <summary>
    /// 解析技能数据
    /// </summary>
    /// <returns>The skill prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static SkillPrototype parseSkillPrototype(JSONObject pJson)
    {
        SkillPrototype skill = new SkillPrototype();
        // Each skill carries its own list of grade rows.
        JSONObject skillList = pJson.GetField("skills", JSONObject.Type.NULL);
        skill.skills = new List<SkillData>(skillList.list.Count);

        foreach (JSONObject s_jsonObject in skillList.list)
        {
            SkillData skillData;
            skillData = new SkillData();
            skillData.skillID = s_jsonObject.getInt("id");
            skillData.skillName = s_jsonObject.getStr("name");
            skillData.skillDescription = s_jsonObject.getStr("des");
            skillData.iconName = s_jsonObject.getStr("icon");
            skillData.quality = s_jsonObject.getInt("color");
            skillData.skillType = s_jsonObject.getInt("skillType");
            skillData.scopeType = s_jsonObject.getInt("scopeType");
            skillData.logicType = s_jsonObject.getInt("logicType");

            // Each valueList row is one grade, holding a float force and a float chance plus int
            // SP amounts for recycling and for upgrading. Rows keep payload order and are not
            // sorted by level.
            JSONObject gradeValueList = s_jsonObject.GetField("valueList", JSONObject.Type.NULL);
            skillData.gradeValues = new List<SkillGradeValue>(gradeValueList.list.Count);
            foreach (JSONObject v_jsonObject in gradeValueList.list)
            {
                SkillGradeValue gradeValue;
                gradeValue = new SkillGradeValue();
                gradeValue.grade = v_jsonObject.getInt("level");
                gradeValue.initialForce = v_jsonObject.getFloat("intensity");
                gradeValue.initialChance = v_jsonObject.getFloat("probability");
                gradeValue.recycleSP = v_jsonObject.getInt("recyclReturn");
                gradeValue.upgradeNeedSP = v_jsonObject.getInt("upgradeNeed");

                skillData.gradeValues.Add(gradeValue);
            }

            skill.skills.Add(skillData);
        }

        return skill;
    }

    /// <summary>
    /// 解析缘分原型数据
    /// </summary>
    /// <returns>The relationship prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static RelationshipPrototype parseRelationshipPrototype(JSONObject pJson)
    {
        RelationshipPrototype relationship = new RelationshipPrototype();
        relationship.relationships = new List<RelationshipData>();

        // Each relations row links a relation ID to a hero ID, with a name, a description and a
        // type.
        JSONObject rList = pJson.GetField("relations", JSONObject.Type.NULL);

        foreach (JSONObject r_jsonObject in rList.list)
        {
            RelationshipData rItem;
            rItem = new RelationshipData();
            rItem.relationID = r_jsonObject.getInt("id");
            rItem.relationHeroID = r_jsonObject.getInt("heroId");
            rItem.relationName = r_jsonObject.getStr("name");
            rItem.relationDescription = r_jsonObject.getStr("des");
            rItem.relationType = r_jsonObject.getInt("type");

            relationship.relationships.Add(rItem);
        }

        return relationship;
    }

    /// <summary>
    /// 解析升级原型
    /// </summary>
    /// <returns>The exp prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static ExpPrototype parseExpPrototype(JSONObject pJson)
    {
        ExpPrototype expProto = new ExpPrototype();

        expProto.exps = new List<ExpData>();

        JSONObject dataList = pJson.GetField("expData", JSONObject.Type.NULL);

        // This is a two-level table: each expData row has its own expId and its own level-to-exp
        // list, so several curves can sit side by side. heroData.expID is read from the same key
        // name in parseHeroPrototype.
        foreach (JSONObject obj in dataList.list)
        {
            ExpData data;
            data = new ExpData();

            data.expID = obj.getInt("expId");
            data.expValues = new List<ExpValue>();

            JSONObject expList = obj.GetField("expList", JSONObject.Type.NULL);

            foreach (JSONObject e_obj in expList.list)
            {
                ExpValue expValue;
                expValue = new ExpValue();

                expValue.level = e_obj.getInt("level");
                expValue.exp = e_obj.getInt("exp");

                data.expValues.Add(expValue);
            }

            expProto.exps.Add(data);
        }

        return expProto;
    }

    /// <summary>
    /// 解析物品原型
    /// </summary>
    /// <returns>The item prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static ItemPrototype parseItemPrototype(JSONObject pJson)
    {
        ItemPrototype itemPrototype = new ItemPrototype();

        itemPrototype.items = new List<ItemData>();

        JSONObject dataList = pJson.GetField("itemData", JSONObject.Type.NULL);

        foreach (JSONObject obj in dataList.list)
        {
            ItemData item;
            item = new ItemData();

            // itemId, type and proId are the three fields the ItemPrototype lookups match on.
            item.itemID = obj.getInt("itemId");
            item.type = obj.getInt("type");
            item.prototypeID = obj.getInt("proId");
            item.itemName = obj.getStr("name");
            item.itemDescription = obj.getStr("des");
            item.itemIcon = obj.getStr("icon");

            itemPrototype.items.Add(item);
        }

        return itemPrototype;
    }



    /// <summary>
    /// 解析声望原型
    /// </summary>
    /// <returns>The prestige prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static PrestigePrototype parsePrestigePrototype(JSONObject pJson)
    {
        PrestigePrototype prestigePrototype = new PrestigePrototype();

        prestigePrototype.prestiges = new List<PrestigeData>();

        JSONObject dataList = pJson.GetField("prestigeData", JSONObject.Type.NULL);

        // The rows feed PrestigePrototype.getPrestigeByLevel, which returns the first row for a
        // level, so a duplicated level keeps the earlier value.
        foreach (JSONObject obj in dataList.list)
        {
            PrestigeData item;
          	item = new PrestigeData();
          	item.level = obj.getInt("level");
         	item.prestige = obj.getInt("prestige");

          	prestigePrototype.prestiges.Add(item);
        }

        return prestigePrototype;
    }

    /// <summary>
    /// 解析升级化原型
    /// </summary>
    /// <returns>The refine material prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static RefineMaterialPrototype parseRefineMaterialPrototype(JSONObject pJson) {
        RefineMaterialPrototype rmp = new RefineMaterialPrototype();

        rmp.refineMaterials = new List<RefineMaterialData>();

        // Each materialData row gives a material ID with its level, type, name, description and an
        // int refine value.
        JSONObject dataList = pJson.GetField("materialData", JSONObject.Type.NULL);
        foreach(JSONObject obj in dataList.list) { 
            RefineMaterialData rmd = new RefineMaterialData();

            rmd.materialID = obj.getInt("materialId");
            rmd.level = obj.getInt("level");
            rmd.type = obj.getInt("type");
            rmd.name = obj.getStr("name");
            rmd.description = obj.getStr("des");
            rmd.refineValue = obj.getInt("value"); 

            rmp.refineMaterials.Add(rmd);
        }

        return rmp;
    }

    /// <summary>
    /// 解析碎片
    /// </summary>
    /// <returns>The piece prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static PiecePrototype parsePiecePrototype(JSONObject pJson) {
        PiecePrototype pp = new PiecePrototype();
        pp.pieces = new List<PieceData>();

        JSONObject dataList = pJson.GetField("debrisData", JSONObject.Type.NULL);
        foreach(JSONObject obj in dataList.list) {
            PieceData pd = new PieceData();

            // The payload calls pieces debris. skillId is the link that
            // ItemPrototype.getQualityByID follows from a piece to its skill, and
            // PiecePrototype.getSkillPieceIDsByID uses it to collect every piece that shares one
            // skill.
            pd.pieceID = obj.getInt("debrisId");
            pd.skillID = obj.getInt("skillId");
            pd.order = obj.getInt("order");
            pd.name = obj.getStr("name");
            pd.des = obj.getStr("des");
            pd.image = obj.getStr("icon");

            pp.pieces.Add(pd);
        }
        return pp;
    }

    /// <summary>
    /// 解析奇珍
    /// </summary>
    /// <returns>The treasure prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static TreasurePrototype parseTreasurePrototype(JSONObject pJson) {
        TreasurePrototype tp = new TreasurePrototype();
        tp.treasures = new List<TreasureData>();

        // Each treasure row keeps only an ID, a name, a description and a quality read from color.
        JSONObject dataList = pJson.GetField("treasureData", JSONObject.Type.NULL);
        foreach(JSONObject obj in dataList.list) {
            TreasureData td = new TreasureData();
            td.treasureID = obj.getInt("treasureId");
            td.name = obj.getStr("name");
            td.description = obj.getStr("des");
            td.quality = obj.getInt("color");

            tp.treasures.Add(td);
        }

        return tp;
    }

    /// <summary>
    /// 解析兵书
    /// </summary>
    /// <returns>The art of war prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static ArtOfWarPrototype parseArtOfWarPrototype(JSONObject pJson) {
        ArtOfWarPrototype awp = new ArtOfWarPrototype();
        awp.artOfWars = new List<ArtOfWarData>();
        // Each warbook row keeps an ID, a name, a description, a quality read from color, and a
        // type.
        JSONObject dataList = pJson.GetField("warbookData", JSONObject.Type.NULL);
        foreach (JSONObject obj in dataList.list)
        {
            ArtOfWarData awd = new ArtOfWarData();
            awd.artOfWarID = obj.getInt("warbookId");
            awd.name = obj.getStr("name");
            awd.description = obj.getStr("des");
            awd.quality = obj.getInt("color");
            awd.type = obj.getInt("type");


            awp.artOfWars.Add(awd);
        }
        return awp;
    }

    /// <summary>
    /// 解析英雄武魂
    /// </summary>
    /// <returns>The hero soul prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static HeroSoulPrototype parseHeroSoulPrototype(JSONObject pJson) { 
        HeroSoulPrototype hsp = new HeroSoulPrototype();
        hsp.heroSouls = new List<HeroSoulData>();

        // Rows are keyed by heroId and carry the needCount for that hero's soul.
        JSONObject dataList = pJson.GetField("heroSoulData", JSONObject.Type.NULL);
        foreach (JSONObject obj in dataList.list) { 
            HeroSoulData hsd = new HeroSoulData();

            hsd.heroID = obj.getInt("heroId");
            hsd.name = obj.getStr("name");
            hsd.description = obj.getStr("des");
            hsd.needCount = obj.getInt("needCount");

            hsp.heroSouls.Add(hsd);
        }

        return hsp;
    }
    /// <summary>
    /// 解析强化消耗数据
    /// </summary>
    /// <returns>The enhance consume prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static EnhanceConsumePrototype parseEnhanceConsumePrototype(JSONObject pJson) { 
        EnhanceConsumePrototype ecp = new EnhanceConsumePrototype();
        ecp.enhanceConsumes = new List<EnhanceConsumeData>();
        JSONObject dataList = pJson.GetField("equipUpgradeCosumeData", JSONObject.Type.NULL);
        foreach(JSONObject obj in dataList.list) {
            EnhanceConsumeData ecd = new EnhanceConsumeData();
            ecd.level = obj.getInt("level");
            ecd.type = obj.getInt("type");
            // A row gives a level and type plus one consume column per quality: white, green, blue
            // and purple.
            ecd.whiteConsume = obj.getInt("white");
            ecd.greenConsume = obj.getInt("green");
            ecd.blueConsume = obj.getInt("blue");
            ecd.purpleConsume = obj.getInt("purple");

            ecp.enhanceConsumes.Add(ecd);
        }

        return ecp;
    }

    /// <summary>
    /// 解析消耗品原型
    /// </summary>
    /// <returns>The consumed item prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static ConsumedItemPrototype parseConsumedItemPrototype(JSONObject pJson) {
        ConsumedItemPrototype cip = new ConsumedItemPrototype();
        cip.consumedItems = new List<ConsumedItemData>();
        JSONObject dataList = pJson.GetField("cosumeItemData", JSONObject.Type.NULL);
        foreach (JSONObject obj in dataList.list) {
            ConsumedItemData cid = new ConsumedItemData();
            cid.consumedItemID = obj.getInt("id");
            // type is cast to ConsumeItemType without a range check;
            // ItemPrototype.getTypeStringByID tests it against refineMaterial.
            cid.type = (ConsumeItemType)obj.getInt("type");
            cid.prototypeID = obj.getInt("proId");
            cid.consumedItemName = obj.getStr("name");
            cid.description = obj.getStr("des");
            cid.iconName = obj.getStr("icon");

            cip.consumedItems.Add(cid);
        }

        return cip;
    }

    /// <summary>
    /// 解析攻防升级数据
    /// </summary>
    /// <returns>The refine exp prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static RefineExpPrototype parseRefineExpPrototype(JSONObject pJson) { 
        RefineExpPrototype rep = new RefineExpPrototype();
        rep.refineExpList = new List<RefineExpData>();
        JSONObject dataList = pJson.GetField("refineExpList", JSONObject.Type.NULL);
        foreach (JSONObject obj in dataList.list) {
            RefineExpData red = new RefineExpData();
            red.level = obj.getInt("level");
            // Only blue and purple columns exist; RefineExpPrototype picks them for qualities 3
            // and 4.
            red.blueExp = obj.getInt("blue");
            red.purpleExp = obj.getInt("purple");

            rep.refineExpList.Add(red);
        }

        return rep;
    }

    /// <summary>
    /// Reads two arrays from one payload: the per-level mantra rows, with stat increments that are
    /// all ints, and the transform rows.
    /// </summary>
    public static MantraPrototype parseMantraPrototype(JSONObject pJson) { 
        MantraPrototype mp = new MantraPrototype();
        mp.mantras = new List<MantraData>();
        JSONObject dataList = pJson.GetField("jiangHunDataList", JSONObject.Type.NULL);
        foreach (JSONObject obj in dataList.list) {
            MantraData md = new MantraData();
            md.level = obj.getInt("level");
            md.needEXP = obj.getInt("needExp");
            md.apIncrement = obj.getInt("apAddtion");
            md.dpIncrement = obj.getInt("dpAddtion");
            md.hpIncrement = obj.getInt("hpAddtion");
            md.mpIncrement = obj.getInt("wlAddtion");

            mp.mantras.Add(md);
        }

        // 解析转世数据
        mp.transforms = new List<TransformData>();
        JSONObject transformList = pJson.GetField("transformList", JSONObject.Type.NULL);
        foreach (JSONObject obj in transformList.list) {
            TransformData td = new TransformData();
            // The startLevel key fills quality, which is the field
            // MantraPrototype.getTransformDataByQuality matches on.
            td.quality = obj.getInt("startLevel");
            td.heroEXP = obj.getInt("hero");
            td.heroSoulEXP = obj.getInt("soul");
            mp.transforms.Add(td);
        }



        return mp;
    }

    /// <summary>
    /// 解析突破值原型
    /// </summary>
    /// <returns>The breach value prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static BreachValuePrototype parseBreachValuePrototype(JSONObject pJson) {
        BreachValuePrototype bp = new BreachValuePrototype();
        bp.breachValues = new List<BreachValueData>();
        // Each breakThroughDataList row pairs a quality from color and a break count with the
        // potential points gained and the soul required.
        JSONObject dataList = pJson.GetField("breakThroughDataList", JSONObject.Type.NULL);
        foreach (JSONObject obj in dataList.list) {
            BreachValueData bvd = new BreachValueData();
            bvd.breachID = obj.getInt("id");
            bvd.quality = obj.getInt("color");
            bvd.breachCount = obj.getInt("breakCount");
            bvd.potentialPoint = obj.getInt("getPotential");
            bvd.requiredSoul = obj.getInt("needSoul");

            bp.breachValues.Add(bvd);
        }

        return bp;
    }

    /// <summary>
    /// 解析游戏提示数据
    /// </summary>
    /// <returns>The tip prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static TipPrototype parseTipPrototype(JSONObject pJson) { 
        TipPrototype tp = new TipPrototype(); 
        tp.tips = new List<TipData>();
        JSONObject dataList = pJson.GetField("gameTipList", JSONObject.Type.NULL);
        // minLevel and maxLevel are stored as given; this method does not check that min stays
        // below max.
        foreach (JSONObject obj in dataList.list) {
            TipData td = new TipData();
            td.tipID = obj.getInt("tipId");
            td.tipContent = obj.getStr("tipContent");
            td.minLevel = obj.getInt("minLevel");
            td.maxLevel = obj.getInt("maxLevel");
            
            tp.tips.Add(td);
        }
        return tp;
    }

    /// <summary>
    /// 解析功能条件数据
    /// </summary>
    /// <returns>The function condition prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static FunctionConditionPrototype parseFunctionConditionPrototype(JSONObject pJson) {
        FunctionConditionPrototype fcp = new FunctionConditionPrototype();
        fcp.functionConditions = new List<FunctionConditionData>();
        // Each funcList row keeps a function ID, the error text from errInfo, a type and an int
        // condition from cond.
        JSONObject dataList = pJson.GetField("funcList", JSONObject.Type.NULL);
        foreach (JSONObject obj in dataList.list) {
            FunctionConditionData fcd = new FunctionConditionData();
            fcd.functionID = obj.getInt("id");
            fcd.errorMsg = obj.getStr("errInfo");
            fcd.type = obj.getInt("type");
            fcd.condition = obj.getInt("cond");

            fcp.functionConditions.Add(fcd);
        }
        return fcp;
    }

    /// <summary>
    /// 解析VIP原型
    /// </summary>
    /// <returns>The vip prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static VipPrototype parseVipPrototype(JSONObject pJson) { 
        VipPrototype vp = new VipPrototype();
        vp.vips = new List<VipData>();

        JSONObject dataList = pJson.GetField("vipData", JSONObject.Type.NULL);
        foreach (JSONObject obj in dataList.list) {
            VipData vd = new VipData();
            // goldRequired comes from the goldExp key and description from funcDesp.
            vd.level = obj.getInt("level");
            vd.goldRequired = obj.getInt("goldExp");
            vd.description = obj.getStr("funcDesp");

            vp.vips.Add(vd);
        }
        return vp;
    }

    /// <summary>
    /// 解析名将数据
    /// </summary>
    /// <returns>The glory prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static GloryPrototype parseGloryPrototype(JSONObject pJson) {
        GloryPrototype gp = new GloryPrototype();
        // Rows are bucketed by showType instead of being kept in one list. Each bucket is created
        // the first time its showType appears and keeps payload order; for example, showTypes 2,
        // 1, 2 on rows a, b, c give {2: [a, c], 1: [b]}.
        gp.gloryDic = new Dictionary<int, List<GloryData>>();
        JSONObject dataList = pJson.GetField("gloryProData", JSONObject.Type.NULL);
        foreach (JSONObject obj in dataList.list) {
            GloryData gd = new GloryData();
            gd.gloryID = obj.getInt("gloryId");
            gd.showType = obj.getInt("showType");
            // The kindId key fills categoryID, durType fills persistType, and type fills
            // additionType.
            gd.categoryID = obj.getInt("kindId");
            gd.level = obj.getInt("level");
            gd.name = obj.getStr("name");
            gd.iconName = obj.getStr("icon");
            gd.description = obj.getStr("des");
            gd.persistType = obj.getInt("durType");
            gd.additionType = obj.getInt("type");
            gd.morale = obj.getInt("morale");

            if(!gp.gloryDic.ContainsKey(gd.showType)) {
                gp.gloryDic[gd.showType] = new List<GloryData>();
            }
            gp.gloryDic[gd.showType].Add(gd);
        }

        return gp;
    } 

    /// <summary>
    /// 解析任务原型数据
    /// </summary>
    /// <returns>The task prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static TaskPrototype parseTaskPrototype(JSONObject pJson) {
        TaskPrototype tp = new TaskPrototype(); 
        tp.tasks = new List<TaskData>();
        tp.tasks_JingYing = new List<TaskData>();
        JSONObject dataList = pJson.GetField("taskData", JSONObject.Type.NULL);
        foreach (JSONObject obj in dataList.list) { 
            TaskData td = new TaskData(); 
            td.taskModel = obj.getInt("taskModel");
            td.taskID = obj.getInt("taskId");
            td.taskName = obj.getStr("taskName");
            td.taskIcon = obj.getStr("taskIcon");
            td.taskDescription = obj.getStr("taskDes");
            // taskType and showType are cast to their enums without a range check.
            td.taskType = (TaskType)obj.getInt("taskType");
            td.taskCondition = obj.getInt("taskCond");
            td.showType = (TaskShowType)obj.getInt("showType");
            td.refChapterID = obj.getInt("refChapterId");
            td.parentTaskID = obj.getInt("parentId");
            td.activeLevel = obj.getInt("openLevel");
            td.activeStageID = obj.getInt("openStageId");
            // The reward items are parsed by MessageDataParser from the rewardItems field of the
            // same row.
            td.rewards = MessageDataParser.parseObtainItemMessage(obj, "rewardItems");

            // Rows with taskModel 0 go to tasks and rows with 1 go to tasks_JingYing; any other
            // value is parsed but stored in neither list.
            if (td.taskModel == 0)
            {
                tp.tasks.Add(td);
            }
            else if (td.taskModel == 1) {
                tp.tasks_JingYing.Add(td);
            }
        }

        return tp;
    }

    /// <summary>
    /// 解析状态码原型
    /// </summary>
    /// <returns>The state code prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static StateCodePrototype parseStateCodePrototype(JSONObject pJson) {
        StateCodePrototype scp = new StateCodePrototype();
        scp.stateCodes = new List<StateCodeItem>();

        // Each row maps an int state code to its prompt text from promptInfo.
        JSONObject dataList = pJson.GetField("promptDataList", JSONObject.Type.NULL);
        foreach (JSONObject obj in dataList.list) {
            StateCodeItem item = new StateCodeItem();
            item.stateCode = obj.getInt("stateCode");
            item.stateMsg = obj.getStr("promptInfo");

            scp.stateCodes.Add(item);
        }

        return scp; 
    }

    /// <summary>
    /// 解析累计登录数据
    /// </summary>
    /// <returns>The cumulation login prototype.</returns>
    /// <param name="pJson">P json.</param>
    public static CumulationLoginPrototype parseCumulationLoginPrototype(JSONObject pJson) {
        CumulationLoginPrototype clp = new CumulationLoginPrototype();
        clp.cumulationLogins = new List<CumulationLoginData>();

        JSONObject dataList = pJson.GetField("dailyLoginDataList", JSONObject.Type.NULL);
        foreach (JSONObject obj in dataList.list) {
            CumulationLoginData cld = new CumulationLoginData(); 
            // The times key is stored as count; the text fields title, des, icon and content are
            // copied as they are.
            cld.count = obj.getInt("times");
            cld.title = obj.getStr("title");
            cld.description = obj.getStr("des");
            cld.icon = obj.getStr("icon");
            cld.content = obj.getStr("content");

            clp.cumulationLogins.Add(cld);
        }    

        return clp;
    }
}
