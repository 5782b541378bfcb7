// Stand-in for the game server's player records, gear part: the spare equipment, skills and refine materials a
// new role gets (data/gear.json), and the treasure hunt's pending find.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public partial class PlayerState
    {
        /// <summary>The piece the last find (7009) turned up and who keeps it: 1 keepers, 2 a player (its id).</summary>
        public int foundPieceId;
        public int foundType;
        public long foundPlayerId;
        public int findCount;
        /// <summary>The skills (id) gone since the last skill update (13001 reports them gone).</summary>
        public List<long> skillsGone = new List<long>();

        /// <summary>The spare gear of data/gear.json, worn by no one.</summary>
        public void giveStartGear(Server pServer)
        {
            JsonObject gear = pServer.data.table("gear");
            foreach (JsonNode node in gear["startEquips"].AsArray())
            {
                equips.Add(new Equip { id = newId(), equipId = (int)node });
            }
            foreach (JsonNode node in gear["startSkills"].AsArray())
            {
                skills.Add(new HeroSkill { id = newId(), skillId = (int)node });
            }
            foreach (JsonNode node in gear["startItems"].AsArray())
            {
                addItem(Session.readInt(node.AsObject(), "itemId"), Session.readInt(node.AsObject(), "count"));
            }
        }

        public Equip findEquip(long pId)
        {
            return equips.Find(e => e.id == pId);
        }

        public HeroSkill findSkill(long pId)
        {
            return skills.Find(s => s.id == pId);
        }

        /// <summary>Removes the skills that match, kept in skillsGone for the next 13001.</summary>
        public void removeSkills(Predicate<HeroSkill> pMatch)
        {
            skillsGone.AddRange(skills.FindAll(pMatch).ConvertAll(s => s.id));
            skills.RemoveAll(pMatch);
        }

        /// <summary>The count of a skill's piece (its order 1-8), kept in pieces.</summary>
        public int[] pieceCounts(int pSkillId)
        {
            int[] counts;
            if (!pieces.TryGetValue(pSkillId, out counts))
            {
                counts = new int[8];
                pieces[pSkillId] = counts;
            }
            return counts;
        }
    }
}
