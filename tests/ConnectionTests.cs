/*
 * Checks the game connection: logging in fills every prototype table of GameData, and a second
 * session that shares the server and the data path takes the tables from the cached data instead
 * of requesting them. It also checks that an error answer from the server shows its message in the
 * error view.
 */
using System.Reflection;
using Xunit;

// The game connection: SocketClass against the game-server stand-in, through GameData's own loop.
public class ConnectionTests
{
    static void assertEveryPrototypeLoaded()
    {
        foreach (FieldInfo field in typeof(GameData).GetFields())
        {
            // Every public GameData field whose type name ends in "Prototype" counts as a table
            // that login must fill.
            if (field.FieldType.Name.EndsWith("Prototype"))
            {
                Assert.True(field.GetValue(GameData.singleTon()) != null, field.Name + " is not loaded");
            }
        }
    }

    [Fact]
    public void loginLoadsEveryPrototypeTableThenTakesThemFromTheCache()
    {
        GameServerStandIn.Server server;
        string dataPath;
        using (GameSession first = new GameSession())
        {
            first.enter("ann");
            first.waitFor("[scene Prolog]");
            assertEveryPrototypeLoaded();
            Assert.True(first.served("game <- 4000"));
            Assert.NotEmpty(GameData.singleTon().stagePrototype.chapters);
            server = first.server;
            dataPath = first.dataPath;

            // Sharing the server and the data path lets the second login find the tables the first
            // one stored.
            using (GameSession second = new GameSession(server, dataPath))
            {
                second.enter("ann");
                second.waitFor("[scene Prolog]");
                assertEveryPrototypeLoaded();
                // The second login gets the 4999 answer and never asks for the stage table with
                // 4000.
                Assert.True(second.served("game <- 4999"));
                Assert.False(second.served("game <- 4000"), "the stage table was asked for again");
            }
        }
    }

    [Fact]
    public void anErrorAnswerShowsItsMessageInTheErrorView()
    {
        using (GameSession session = new GameSession())
        {
            session.enter("bea");
            session.waitFor("buttonSkip");
            session.tap("buttonSkip");
            session.waitFor("buttonSureName");
            // An empty name makes the server send back an error, whose text the error view shows.
            session.type("inputName", "");
            session.tap("buttonSureName");
            session.waitFor("errorLabel: the name is empty");
        }
    }
}
