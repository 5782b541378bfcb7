/*
 * Stages a scripted boss fight. initBoss loads a boss model under bossTrans, and startGame spawns
 * the stage's heroes at slot transforms. It then runs a timed coroutine: one skill action, the
 * boss's counterattack, then both hero rows dying, and finally gameOverEvent is raised. initBoss
 * must run before startGame, because the coroutines read bossBehavior for animations and the hit
 * prefab. Separately, startRandomAttack keeps spawning random character models that attack
 * bossHitTrans until stopRandomAttack breaks the loop and destroys them.
 */
using UnityEngine;
using System.Collections;

public class BossGameLogic : MonoBehaviour {

    public CharacterManager characterMgr;
    public Transform bossTrans;
    public Transform bossHitTrans;
    public Transform[] heroTrans;
    public Transform randomHeroTrans;
    public Transform camTrans;
    public Transform camTransNormal;
    public Transform camTransBossSkill;
    public Transform camTransPatrol;
    public DropBlood heroDBCom;
    public bool isRandomAttacking;
    public GameObject jumpTextContainer;

    MonsterBehavior bossBehavior;
    BattleStageDetailData battleDetail;

    /// <summary>
    /// Hero slot orders killed in this sequence by frontDieOneByOne, with backDieOrders serving
    /// backDieOneByOne. Both coroutines run side by side, so one hero from each row falls every 0.3
    /// seconds, and the two lists together cover slots 0 to 7.
    /// </summary>
    int[] frontDieOrders = { 4, 0, 2, 6 };
    int[] backDieOrders = { 7, 3, 1, 5 };

    public event EventWithNoArgs gameOverEvent;

	void Start () {
        // Publishes the jump-text container through the GameData singleton so other code can place
        // floating text under it.
        GameData.singleTon().jumpTextBox = jumpTextContainer;
	}

    // 生成Boss
    public void initBoss(int pModelID)
    {
        GameObject tBossGenObject = ResourceLoader.loadBossModel(pModelID);
        // Parenting and then zeroing the local transform snaps the model onto bossTrans's position
        // and rotation at unit scale.
        tBossGenObject.transform.parent = bossTrans;
        tBossGenObject.transform.localPosition = Vector3.zero;
        tBossGenObject.transform.localRotation = Quaternion.identity;
        tBossGenObject.transform.localScale = Vector3.one;
        // killBoss, hurtBoss and the battle coroutines all work through this reference; killBoss
        // and hurtBoss return quietly while it is null.
        bossBehavior = tBossGenObject.GetComponent<MonsterBehavior>();
    }

    // 杀死Boss
    public void killBoss()
    {
        if (bossBehavior == null)
        {
            return;
        }
        bossBehavior.playAnimation(bossBehavior.dieAnimation, false);
    }

    // 给Boss造成伤害
    public void hurtBoss(string pHurtStr)
    {
        if (bossBehavior == null)
        {
            return;
        }
        bossBehavior.dropBlood(pHurtStr);
    }

    // 销毁Boss
    public void destroyBoss()
    {
        // Clearing the field after destroying the object turns later killBoss and hurtBoss calls
        // into no-ops until initBoss runs again.
        Destroy(bossBehavior.gameObject);
        bossBehavior = null;
    }

    // 开始战斗
    public void startGame()
    {
        characterMgr.setOutLineMode(true);
        battleDetail = GameData.singleTon().battleStageDetailData;
        foreach (BattleCharacter tBattleCharacter in battleDetail.heros)
        {
            // A hero's order indexes heroTrans, so it must lie within that array; the hero is
            // created at the slot's position and then reparented under it.
            Vector3 tGenPosition = heroTrans[tBattleCharacter.order].position;
            HeroBehavior itHero = characterMgr.createCharacter(tGenPosition, 1, 1, tBattleCharacter, false);
            itHero.transform.parent = heroTrans[tBattleCharacter.order];
        }
        StartCoroutine("logic");
    }

    // 开始随机攻击
    public void startRandomAttack()
    {
        isRandomAttacking = true;
        StartCoroutine("randomAttackLogic");
    }

    // 结束随机攻击
    public void stopRandomAttack()
    {
        isRandomAttacking = false;
        // Each run of randomAttackLogic starts the next one by name, so stopping by name ends the
        // chain. Every HeroBehavior left under randomHeroTrans is then stopped and destroyed.
        StopCoroutine("randomAttackLogic");
        HeroBehavior[] tHeroes = randomHeroTrans.GetComponentsInChildren<HeroBehavior>();
        foreach (HeroBehavior itHero in tHeroes)
        {
            itHero.stopEverything();
            Destroy(itHero.gameObject);
        }
    }

    // 战斗逻辑
    IEnumerator logic()
    {
        // The waits form the timeline: skill cast at 2s, effect at 3s, boss hit at 5s, boss attack
        // at 7s, hero deaths at 8s, and clear plus event at 12s.
        yield return new WaitForSeconds(2f);
        // 施放技能
        BattleAction tAction = battleDetail.rounds[0].actions[0];
        // Only the first action of the first round is acted out, and only its first sufferer's
        // hurtPoint is shown.
        foreach (long tCharacterID in tAction.attackerIDs)
        {
            HeroBehavior tHero = characterMgr.getCharacter(tCharacterID);
            // Attacker IDs with no spawned character are skipped.
            if (tHero == null)
            {
                continue;
            }
            tHero.showMagic();
            // Raising the skill clip's speed to 1.5 makes the cast play faster than normal.
            tHero.aniCom[tHero.skillAnimation].speed = 1.5f;
            tHero.playAnimation(tHero.skillAnimation, true);
        }
        yield return new WaitForSeconds(1f);
        GameData.singleTon().currentSoundMgr.playSkillSound(tAction.skillID);
        // 产生技能特效
        GameObject tGO = (GameObject)Instantiate(Resources.Load("Skills/" + NounMapper.getSkillNameByID(tAction.skillID)));
        // The effect prefab is loaded from "Skills/" plus the mapped skill name and placed at
        // bossHitTrans's origin.
        tGO.transform.parent = bossHitTrans;
        tGO.transform.localPosition = Vector3.zero;
        tGO.transform.localRotation = Quaternion.identity;
        yield return new WaitForSeconds(2f);
        // 播放Boss受击
        bossBehavior.playAnimation(bossBehavior.beatenAnimation, true);
        // The damage text is a minus sign plus hurtPoint, so a hurtPoint of 5000 shows "-5000".
        bossBehavior.dropBlood("-" + tAction.sufferers[0].hurtPoint);
        yield return new WaitForSeconds(2f);
        bossBehavior.attack();
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(0);
        heroDBCom.drop(Camera.main, "-1000000", heroDBCom.transform.localPosition, 3f, Color.red);
        // 前排按顺序依次倒下
        StartCoroutine("frontDieOneByOne");
        // 后排按顺序依次倒下
        StartCoroutine("backDieOneByOne");

        // 表演完后通知主界面
        yield return new WaitForSeconds(4f);
        // The 4-second wait leaves each row coroutine enough time, since four deaths take 1.2
        // seconds. The event is raised only when something has subscribed.
        characterMgr.clear();
        if (gameOverEvent != null)
        {
            gameOverEvent.Invoke();
        }
    }

    IEnumerator randomAttackLogic()
    {
        // 随机一个游戏角色
        int tRandomModel = UnityEngine.Random.Range(0, 10000) % 109 + 1;
        // Range(0, 10000) excludes 10000, so "% 109 + 1" yields model IDs 1 to 109; for example,
        // 250 % 109 = 32 gives model 33.
        float tRandomX = UnityEngine.Random.Range(-15f, 15f);
        GameObject tGo = ResourceLoader.loadCharacterModel(tRandomModel, true);
        // X is a random offset between -15 and 15, while y and z come from randomHeroTrans's world
        // position.
        tGo.transform.localPosition = new Vector3(tRandomX, randomHeroTrans.position.y, randomHeroTrans.position.z);
        tGo.transform.localRotation = Quaternion.identity;
        tGo.transform.parent = randomHeroTrans;
        HeroBehavior tHeroBehavior = tGo.GetComponent<HeroBehavior>();
        tHeroBehavior.init();
        // The hero is initialised and given 0.1 seconds before the RandomAttacker component is
        // added and aimed at bossHitTrans.
        yield return new WaitForSeconds(0.1f);
        RandomAttacker tAttacker = tHeroBehavior.gameObject.AddComponent<RandomAttacker>();
        tAttacker.startAttack(tHeroBehavior, bossHitTrans);
        // After this wait the coroutine restarts itself by name, spawning one character roughly
        // every 1.1 seconds until stopRandomAttack.
        yield return new WaitForSeconds(1f);
        // 下一个
        StartCoroutine("randomAttackLogic");
    }

    IEnumerator frontDieOneByOne()
    {
        for (int i = 0; i < frontDieOrders.Length; i++)
        {
            HeroBehavior tHero = characterMgr.getHeroByOrder(frontDieOrders[i]);
            if (tHero != null)
            {
                tHero.die();
                Instantiate(bossBehavior.attackHitPrefab, tHero.transform.position, Quaternion.identity);
                yield return new WaitForSeconds(0.3f);
            }
            else
            {
                // A missing hero only logs an error and skips the wait, so the next slot in the
                // list dies at once.
                Debug.LogError("前排没死");
            }
        }
    }

    IEnumerator backDieOneByOne()
    {
        for (int i = 0; i < backDieOrders.Length; i++)
        {
            HeroBehavior tHero = characterMgr.getHeroByOrder(backDieOrders[i]);
            if (tHero != null)
            {
                tHero.die();
                Instantiate(bossBehavior.attackHitPrefab, tHero.transform.position, Quaternion.identity);
                yield return new WaitForSeconds(0.3f);
            }
            else
            {
                Debug.LogError("后排没死");
            }
        }
    }
}
