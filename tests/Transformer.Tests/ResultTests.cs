/*
 * Checks the results screen: the default top ten of a set, where a new score is placed, a score
 * too poor to enter, the one-player display with its return to the main menu, and the medal text
 * for two players, tied or not. Each result comes from OptionMemory's Winner, Second and point
 * fields, which are set before a CompletedScreen is pushed and drawn for one frame. The tables are
 * kept under the home folder that GameTest sets.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Transformer.Tests
{
    public class ResultTests : GameTest
    {
        [Fact]
        public void UntouchedTableIsTheDefaultOne()
        {
            new GameDriver();
            // Reading a table that does not exist yet gives the default, with points 101 to 110
            // for ranks 1 to 10, all named Player; slot 0 is skipped.
            CompletedScreen.TopTenContent table = new CompletedScreen().ReadTopTen(3);

            Assert.Equal(Enumerable.Range(101, 10), table.Points.Skip(1));
            Assert.All(table.Names.Skip(1), name => Assert.Equal("Player", name));
        }

        [Fact]
        public void NewScoreTakesItsRankAndPushesTheOthersDown()
        {
            new GameDriver();
            CompletedScreen screen = new CompletedScreen();

            Assert.True(screen.WriteTopTen(1, 104, "Anna"));
            Assert.True(screen.WriteTopTen(1, 104, "Ben"));
            CompletedScreen.TopTenContent table = new CompletedScreen().ReadTopTen(1);

            // Fewer points rank higher. Each new 104 goes below the 104 entries already there, so
            // the order is Player, Anna, Ben, and 109 and 110 drop off the end.
            Assert.Equal(new[] { 101, 102, 103, 104, 104, 104, 105, 106, 107, 108 }, table.Points.Skip(1));
            Assert.Equal(new[] { "Player", "Anna", "Ben" }, table.Names.Skip(4).Take(3));
        }

        private static GameDriver ShowResult(int tries)
        {
            GameDriver game = new GameDriver();
            OptionMemory.Winner = 1;
            OptionMemory.WinnerPoints = tries;
            game.ScreenManager.AddScreen(new CompletedScreen());
            game.Frame();
            return game;
        }

        [Fact]
        public void ScoreWorseThanRankTenIsShownButNotWritten()
        {
            // Reading first creates the default tt1.xml, so its text can be compared after the
            // screen has run.
            new CompletedScreen().ReadTopTen(1);
            string file = Path.Combine(Folder, "SavedGames", "Transformer", "tt1.xml");
            string before = File.ReadAllText(file);

            GameDriver game = ShowResult(111);

            // 111 is worse than rank ten's 110, so the heading reads Score rather than New
            // Highscore and the table still begins with the default 101.
            Assert.Contains("Highscore\nScore for Player 1:\nOnly 111 tries for Missionset 1\n1    101   Player\n", game.Output.ToString());
            Assert.Equal(before, File.ReadAllText(file));
        }

        [Fact]
        public void OnePlayerSeesTheTopTenWithTheNewScoreAndEnterShowsTheMainMenu()
        {
            GameDriver game = ShowResult(12);

            // 12 tries takes first place and pushes 101 to second, so rank 10 now shows 109.
            Assert.Contains("Highscore\nNew Highscore for Player 1:\nOnly 12 tries for Missionset 1\n1    12   Player 1\n2   101   Player\n", game.Output.ToString());
            Assert.Contains("10  109   Player\n--\n", game.Output.ToString());

            game.Type(Keys.Enter);
            game.Wait(1);
            Assert.DoesNotContain(game.ScreenManager.GetScreens(), screen => screen is CompletedScreen);
            Assert.IsType<MainMenuScreen>(game.ScreenManager.GetScreens().Last());
        }

        private static string Medals(int winnerPoints, int secondPoints)
        {
            GameDriver game = new GameDriver();
            OptionMemory.NumberPlayers = 2;
            OptionMemory.SetPlayerName(2, "Bea");
            OptionMemory.Winner = 1;
            OptionMemory.Second = 2;
            OptionMemory.WinnerPoints = winnerPoints;
            OptionMemory.SecondPoints = secondPoints;
            game.ScreenManager.AddScreen(new CompletedScreen());
            game.Frame();
            return game.Output.ToString();
        }

        [Fact]
        public void TiedPlayersShareTheMedal()
        {
            // Equal points print And: in place of Silver:.
            Assert.Contains("Winner\nGold: Player 1\nWith 3 solved Missions\nAnd:  Bea\nWith 3 solved Missions\n", Medals(3, 3));
            Assert.Contains("Winner\nGold: Player 1\nWith 3 solved Missions\nSilver: Bea\nWith 2 solved Missions\n", Medals(3, 2));
        }
    }
}
