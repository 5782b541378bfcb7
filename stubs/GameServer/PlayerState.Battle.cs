// Stand-in for the game server's player records, battle part: stage progress and the rewards of a won fight.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public partial class PlayerState
    {
        public int arenaWinStreak;
        public int arenaLoseStreak;
        /// <summary>When (unix ms) the sweep cooldown runs out; each sweep adds to it.</summary>
        public long sweepCoolUntil;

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
    }
}
