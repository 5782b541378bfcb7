using System;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// The shop area: items, the shop, VIP packs, fast buys, recharge, tasks, glories, daily sign-in and the
// cumulative-login reward, as a player taps through them.
public class ShopTests
{
    // A new player on the main map, the recharge list come; pSetup changes the stand-in's player (test-only setup);
    // pStart: the servers' start setting ("veteran": a player well into the game, with every gate open).
    static GameSession onMap(string pAccount, Action<PlayerState> pSetup = null, string pStart = "")
    {
        GameSession session = new GameSession(pStart: pStart);
        session.newPlayer(pAccount, "P" + pAccount);
        // The assertion fails the test if the recharge list never arrives, so no test starts
        // tapping before that data is in GameData.
        Assert.True(session.runUntil(() => GameData.singleTon().rechargeData != null));
        pSetup?.Invoke(session.player(pAccount));
        return session;
    }

    [Fact]
    public void usingAnOrderCardAddsItsOrdersAndTakesTheCard()
    {
        using (GameSession s = onMap("itma"))
        {
            s.tap("buttonItems");
            s.waitFor("labelName: Order Card");
            s.tap("chooseButton");
            // The order card adds 5 orders: the 10 a new player starts with become the 15 shown as
            // "15/10".
            s.waitFor("fortuneLabel: +5");
            // the bag reads the consume-item type (an order card), not the item table's (a consume item): the tip shows orders
            Assert.Equal("button_lingpai", GameObject.Find("fortuneSprite").GetComponent<UISprite>().spriteName);
            s.waitFor("playerOrder: 15/10");
            s.waitFor("labelCount: 1");
            // One card is used, so the bag count drops to 1 both on screen and on the server.
            Assert.Equal(1, s.player("itma").items.Find(pItem => pItem.itemId == 10001).count);
        }
    }

    [Fact]
    public void theShopSellsItemsForGoldAndAGiftPackOnce()
    {
        using (GameSession s = onMap("shpa"))
        {
            s.tap("buttonShop");
            s.waitFor("Treasure Key X1  25");
            // The third row ("2") holds the Treasure Key at 25 gold.
            s.tap("View_ShopList(Clone)", "buy", "2");
            s.waitFor("labelTotalPrice");
            s.tap("TipShopCountView(Clone)", "modifyNum", "1");
            s.tap("TipShopCountView(Clone)", "sure");
            // Two keys at 25 each cost 50, so the player's 100 gold falls to 50.
            s.waitFor("labelGold: 50");
            Assert.Equal(2, s.player("shpa").items.Find(pItem => pItem.itemId == 10003).count);
            s.tap("View_ShopList(Clone)", "chooseTab", "1");
            s.waitFor("Novice Pack X5  20  LV.1");
            s.tap("View_ShopList(Clone)", "buy", "0");
            // The check mark replaces the level requirement once the pack is bought. The 20-gold
            // pack takes the 50 left down to 30.
            s.waitFor("Novice Pack X5  20  √");
            Assert.Equal(30, s.player("shpa").gold);
        }
    }

    [Fact]
    public void aShopBuyBeyondTheGoldIsRefusedByTheServerWithTheRechargeOffer()
    {
        using (GameSession s = onMap("shpb"))
        {
            s.tap("buttonShop");
            s.waitFor("Treasure Key X1  25");
            s.tap("View_ShopList(Clone)", "buy", "2");
            s.waitFor("labelTotalPrice");
            // This asks for more keys than the two bought in the previous test, at a cost above
            // the player's 100 gold. The refusal comes back as the recharge-offer message key.
            s.tap("TipShopCountView(Clone)", "modifyNum", "4");
            s.tap("TipShopCountView(Clone)", "sure");
            s.waitFor("labelMessage: Fortune_NotEnoughGoldAndEarn");
        }
    }

    [Fact]
    public void aVipPackNeedsItsVipLevelAndThenIsBoughtOnce()
    {
        using (GameSession s = onMap("vipa"))
        {
            s.tap("FunctionManager", "openVIP");
            s.waitFor("InfoTitle: VIP1");
            VIPContextItem pack = GameObject.Find("Item0").GetComponent<VIPContextItem>();
            // The buy button shows even before the VIP level is reached; the server, not the
            // button, enforces the level.
            Assert.True(pack.BuyButton.gameObject.activeSelf);
            s.tap("BuyButton");
            s.waitFor("errorLabel: this pack can't be bought");
            s.player("vipa").vipLevel = 1;
            s.tap("BuyButton");
            // The pack costs 50 of the 100 gold.
            s.waitFor("gold: 50");
            Assert.False(pack.BuyButton.gameObject.activeSelf);
            // The pack adds 5000 silver to the starting 10000. After the buy its button is hidden,
            // so it can be bought only once.
            Assert.Equal(5000 + 10000, s.player("vipa").silver);
        }
    }

    [Fact]
    public void fastBuyingEnergySpendsGoldAndWithoutGoldOffersRecharge()
    {
        using (GameSession s = onMap("fsta"))
        {
            s.tap("buttonBuyEnergy");
            s.tap("BuyEnergyTipView(Clone)", "OnConfirm");
            // One purchase raises energy to 120 and costs 20 of the 100 gold.
            s.waitFor("playerEnergy: 120/60");
            s.waitFor("gold: 80");
            // With 10 gold left, the order purchase that follows cannot be paid.
            s.player("fsta").gold = 10;
            s.tap("buttonBuyOrder");
            s.tap("BuyOrderTipView(Clone)", "OnConfirm");
            s.waitFor("Fortune_NotEnoughGoldAndEarn");
            // The refused buy leaves the starting 10 orders untouched.
            Assert.Equal(10, s.player("fsta").order);
        }
    }

    [Fact]
    public void aRechargeIsNeverPaidItsOrderIsCancelledAndNoGoldIsGiven()
    {
        using (GameSession s = onMap("paya"))
        {
            s.tap("chargeButton");
            // The list row shows the amount, the amount with its bonus, and the bonus.
            s.waitFor("300 gold  300+30  30");
            s.tap("Recharge(Clone)", "buy", "1");
            s.waitFor("errorLabel: Not paid: the order is cancelled.");
            // The condition never holds, so this lets the session run its full 0.3 and any late
            // reply arrive before the checks.
            s.runUntil(() => false, 0.3);
            PlayerState p = s.player("paya");
            Assert.Equal(3, p.orders[0].orderState);
            Assert.Equal(100, p.gold);
            Assert.Equal(0, p.goldExp);
            Assert.Contains("gold: 100", s.screen());
        }
    }

    [Fact]
    public void anAccomplishedDailyTaskGivesItsRewardOnce()
    {
        // The "veteran" start opens the equipment enhance that the daily task needs.
        using (GameSession s = onMap("tska", null, "veteran"))
        {
            s.tap("buttonEquipment");
            s.waitFor("labelName: Blue Steel Blade");
            s.tap("View_EquipmentList(Clone)", "chooseEquipmentByStr", "0");
            s.tap("viewEnhance", "enhance");
            // One enhance, to LV.2, meets the "Enhance equipment once" goal, so the task list
            // shows it as reached.
            s.waitFor("newLevelLabel: LV.2");
            s.tap("buttonDailyTasks");
            s.waitFor("labelName: Daily Drill\n  label  labelDestination: Enhance equipment once.\n  label  labelProcess: Activity_Reached");
            s.tap("takeButton");
            Assert.True(s.runUntil(() => PlayerTaskData.isTaskTaken(7210)), s.screen());
            // The reward leaves two of item 10002 in the bag.
            Assert.Equal(2, s.player("tska").items.Find(pItem => pItem.itemId == 10002).count);
        }
    }

    [Fact]
    public void theGloryListShowsTheGloriesEarned()
    {
        using (GameSession s = onMap("glra"))
        {
            // Four stage wins take the player to LV.4, which earns both glories checked below.
            for (int i = 0; i < 4; i++)
            {
                s.tap("level01", "chooseMe");
                s.waitFor("labelChapterName: Chapter 1");
                s.tap("View_StageList(Clone)", "fight");
                // stage 1-2 opens and closes with a talk, tapped through
                if (i == 1)
                {
                    s.waitFor("button skipBtn");
                    s.tap("skipBtn");
                }
                s.closeTipsUntil("button exitButton");
                s.tap("exitButton");
                if (i == 1)
                {
                    s.waitFor("The pass is yours.");
                    s.tap("skipBtn");
                }
                // Each pass waits for the main map before the next stage is chosen.
                s.waitFor("playerName: Pglra");
            }
            s.waitFor("playerLevel: LV.4");
            s.tap("buttonGlory");
            s.waitFor("labelName: Valour 1");
            Assert.Contains("labelName: Wisdom 1", s.screen());
        }
    }

    [Fact]
    public void theDailySignInGivesTheDaysRewardOnce()
    {
        using (GameSession s = onMap("sgna"))
        {
            Assert.NotNull(GameData.singleTon().activitySignInCheckData);
            s.tap("land_0", "showSignIn");
            // The count starts at 0 of 5 days signed.
            s.waitFor("labelTotalCount: 0/5");
            s.tap("View_SignInList(Clone)", "signIn");
            // The day's reward adds 2000 silver to the starting 10000. The sign-in button then
            // disappears, so the reward can be taken only once.
            s.waitFor("money: 12000");
            Assert.Null(GameObject.Find("signInButton"));
            Assert.True(s.player("sgna").signedInToday());
        }
    }

    [Fact]
    public void theLoginRewardOfADayIsTakenOnce()
    {
        using (GameSession s = onMap("lgna"))
        {
            s.tap("functionButton_2");
            s.waitFor("√ Day 1");
            s.tap("View_LoginRewardList(Clone)", "take");
            // Day 1's reward adds 1000 silver to the starting 10000.
            s.waitFor("money: 11000");
            // the tip of the items got lists the silver
            s.waitFor("labelItemName: Silver");
            Assert.True(s.runUntil(() => GameObject.Find("takeButton") == null), s.screen());
            Assert.False(GameData.singleTon().hasLoginReward);
            // After the take the client's flag clears and the server counts one reward taken.
            Assert.Equal(1, s.player("lgna").loginRewardsTaken);
        }
    }
}
