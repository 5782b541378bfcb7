// Stand-in for the game server's player records, battle part: stage progress, the rewards of a won fight, and the
// day's fight-through run.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public partial class PlayerState
    {
        public int arenaWinStreak;
        /// <summary>The chapter rewards taken (9002), by reward id.</summary>
        public HashSet<long> chapterRewardsTaken = new HashSet<long>();
        public int arenaLoseStreak;
        /// <summary>When (unix ms) the sweep cooldown runs out; each sweep adds to it.</summary>
        public long sweepCoolUntil;
        public FightThroughRun fightThrough = new FightThroughRun();

        public StageProgress findStage(int pStageId)
        {
            return stages.Find(s => s.stageId == pStageId);
        }

        /// <summary>Opens a stage (a progress entry without stars) unless it is open.</summary>
        public void openStage(int pStageId)
        {
            if (findStage(pStageId) == null)
            {
                stages.Add(new StageProgress { stageId = pStageId });
            }
        }

        /// <summary>Player experience (prestige): levels up by the prestige table (4007), the rest carried over.</summary>
        public void addPrestige(Server pServer, int pAmount)
        {
            prestige += pAmount;
            JsonObject row;
            while ((row = pServer.data.find(4007, "prestigeData", "level", level)) != null && prestige >= Session.readInt(row, "prestige"))
            {
                prestige -= Session.readInt(row, "prestige");
                level++;
            }
        }

        /// <summary>After a command that raised the level from pOldLevel: each level's reward (player.json
        /// levelUpReward) and the push 3012 {newLevel, gold, silver, heroSlot (the army seats it opened)}; the arrangement
        /// (5000) with the seats opened.</summary>
        public void levelUp(Session pSession, int pOldLevel)
        {
            if (level <= pOldLevel)
            {
                return;
            }
            JsonObject reward = pSession.server.data.table("player")["levelUpReward"].AsObject();
            int gainGold = Session.readInt(reward, "gold") * (level - pOldLevel);
            int gainSilver = Session.readInt(reward, "silver") * (level - pOldLevel);
            gold += gainGold;
            silver += gainSilver;
            int slots = openSeats(pSession.server) - openSeats(pSession.server, pOldLevel);
            pSession.push(3012, new JsonObject { ["newLevel"] = level, ["gold"] = gainGold, ["silver"] = gainSilver, ["heroSlot"] = slots });
            if (slots > 0)
            {
                pSession.push(5000, Player.arrange(pSession, new JsonObject()));
            }
        }
    }

    /// <summary>A fight-through run: the waves won, the food gathered (total) and left (unspent), the attribute
    /// increments (%), and what comes next: 0 a wave to fight, 1 the initial increment offer, 2 the increment to buy
    /// with food, 3 the reward box. The day's runs left and best, and the last run's result.</summary>
    public class FightThroughRun
    {
        public string day = "";
        public int state;
        public int wave = 1;
        public int food;
        public int totalFood;
        public int ap, dp, hp, wl;
        public int runsLeft;
        public int bestWave, bestFood;
        public int lastWave, lastFood;

        /// <summary>A new day gives the day's runs again and clears the day's best.</summary>
        public void startDay(int pRuns)
        {
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            if (date != day)
            {
                day = date;
                runsLeft = pRuns;
                bestWave = bestFood = 0;
            }
        }

        /// <summary>Ends the run: its result is kept and a new run waits, opening with the initial increment offer
        /// when the last run gathered food.</summary>
        public void end()
        {
            runsLeft--;
            lastWave = wave - 1;
            lastFood = totalFood;
            wave = 1;
            food = totalFood = ap = dp = hp = wl = 0;
            state = lastFood > 0 ? 1 : 0;
        }
    }
}
