// Stand-in for the game server: the quiz (12050-12056), the questions of data/social.json one after another,
// silver for each right answer, taken once a day.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
    public static class Quiz
    {
        private static JsonObject quiz(Session pSession)
        {
            return pSession.server.data.table("social")["quiz"].AsObject();
        }

        private static PlayerState player(Session pSession)
        {
            pSession.player.startSocialDay(pSession.server);
            return pSession.player;
        }

        /// <summary>12050 → {}: the quiz is open.</summary>
        [Command(12050)]
        static JsonObject check(Session pSession, JsonObject pRequest)
        {
            return new JsonObject();
        }

        /// <summary>12051 → {}: every question left is answered wrong.</summary>
        [Command(12051)]
        static JsonObject answerAll(Session pSession, JsonObject pRequest)
        {
            PlayerState p = player(pSession);
            int count = quiz(pSession)["questions"].AsArray().Count;
            p.quizWrong += count - p.quizNext;
            p.quizNext = count;
            return new JsonObject();
        }

        /// <summary>12052 → {question, op1..op4, right, error, answer, left}: the next question.</summary>
        [Command(12052)]
        static JsonObject question(Session pSession, JsonObject pRequest)
        {
            PlayerState p = player(pSession);
            JsonArray questions = quiz(pSession)["questions"].AsArray();
            if (p.quizNext >= questions.Count)
            {
                return Server.error(Server.failed, "no question left today");
            }
            JsonObject q = questions[p.quizNext].AsObject();
            JsonArray options = q["options"].AsArray();
            return new JsonObject
            {
                ["question"] = Session.readString(q, "question"),
                ["op1"] = options[0].ToString(), ["op2"] = options[1].ToString(), ["op3"] = options[2].ToString(), ["op4"] = options[3].ToString(),
                ["right"] = p.quizRight, ["error"] = p.quizWrong, ["answer"] = p.quizNext, ["left"] = questions.Count - p.quizNext
            };
        }

        /// <summary>12053 {type, option} → {status (1 right, 0 wrong), message}: answers the current question.</summary>
        [Command(12053)]
        static JsonObject answer(Session pSession, JsonObject pRequest)
        {
            PlayerState p = player(pSession);
            JsonArray questions = quiz(pSession)["questions"].AsArray();
            if (p.quizNext >= questions.Count)
            {
                return Server.error(Server.failed, "no question left today");
            }
            JsonObject q = questions[p.quizNext++].AsObject();
            bool right = Session.readInt(pRequest, "option") == Session.readInt(q, "answer");
            if (right) p.quizRight++; else p.quizWrong++;
            return new JsonObject { ["status"] = right ? 1 : 0, ["message"] = right ? "Right." : "Wrong." };
        }

        /// <summary>12055 → {silver, right}: the reward the right answers earned so far.</summary>
        [Command(12055)]
        static JsonObject result(Session pSession, JsonObject pRequest)
        {
            PlayerState p = player(pSession);
            return new JsonObject { ["silver"] = p.quizRight * Session.readInt(quiz(pSession), "silverPerRight"), ["right"] = p.quizRight };
        }

        /// <summary>12056 → {silver, gold, refineId, refineCount, skillId, skillCount}: the reward to take.</summary>
        [Command(12056)]
        static JsonObject showReward(Session pSession, JsonObject pRequest)
        {
            return new JsonObject { ["silver"] = result(pSession, pRequest)["silver"].DeepClone(), ["gold"] = 0, ["refineId"] = 0, ["refineCount"] = 0, ["skillId"] = 0, ["skillCount"] = 0 };
        }

        /// <summary>12054 → {}: takes the silver, once, when every question is answered.</summary>
        [Command(12054)]
        static JsonObject takeReward(Session pSession, JsonObject pRequest)
        {
            PlayerState p = player(pSession);
            if (p.quizRewardTaken || p.quizNext < quiz(pSession)["questions"].AsArray().Count)
            {
                return Server.error(Server.failed, p.quizRewardTaken ? "reward taken" : "questions left");
            }
            p.quizRewardTaken = true;
            p.socialRewards(pSession, new JsonArray { new JsonObject { ["itemId"] = 1, ["count"] = p.quizRight * Session.readInt(quiz(pSession), "silverPerRight") } });
            return new JsonObject();
        }
    }
}
