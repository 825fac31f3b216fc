/*
 * Plays the game in two ways: through the driver, and through Board and AI directly. Tests cover a
 * human turn of three flips, the layout and quit boxes, input while the board turns, computer play
 * up to the results, mission solving and try counting, the difference vectors, the computer's chip
 * choice, and the mapping from index to board place. Helpers rewrite options.xml to make player 1
 * computer-driven, solve a mission by trying every subset of chip flips, and call AI.Decision with
 * mission set 1's ten chips. AI keeps its state in static fields (memory, missionColorVector, X,
 * Y), so tests clear or set it before deciding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Transformer.Tests
{
    public class PlayTests : GameTest
    {
        /// <summary>
        /// Starts a game of mission set 1 with every player played by the computer and lets it run
        /// until the results screen shows the text, or for ten minutes of game time.
        /// </summary>
        private GameDriver PlayByComputer(int numberPlayers, string ending)
        {
            // The player count and player 1's computer flag are changed in the copied file before
            // the driver starts. These text replacements only take effect if the file holds
            // exactly these default values.
            string file = Path.Combine(Folder, "Content", "xml", "options.xml");
            File.WriteAllText(file, File.ReadAllText(file)
                .Replace("<NumberPlayers>1<", "<NumberPlayers>" + numberPlayers + "<")
                .Replace("<AI1>False<", "<AI1>True<"));
            GameDriver game = new GameDriver();
            game.Type(Keys.Enter);
            // The output is checked once per second of game time, so the limit of 600 seconds is
            // 36000 frames; the loop stops as soon as the text appears.
            for (int second = 0; second < 600 && !game.Output.ToString().Contains(ending); second++)
                game.Wait(1);
            return game;
        }

        /// <summary>Tries every way the ten chips of mission set 1 can lie until the mission is met.</summary>
        private static void SolveCurrentMission(Board board)
        {
            List<Chip> chips = board.Chips.ToList();
            int[] startFront = chips.Select(chip => chip.FrontColor).ToArray();
            // Bit i of the mask says whether chip i should show its other side compared with the
            // start, so ten chips give 1 << 10 = 1024 layouts to try.
            for (int mask = 0; mask < 1 << chips.Count; mask++)
            {
                for (int i = 0; i < chips.Count; i++)
                {
                    bool flipped = ((mask >> i) & 1) == 1;
                    // A chip counts as turned when its front differs from its starting front, and
                    // it is flipped only when that disagrees with its bit. Each step therefore
                    // flips just the chips whose bits changed: going from mask 5 to mask 6 flips
                    // chip 0 back and chip 1 over. This assumes one Left flip swaps the two faces.
                    if ((chips[i].FrontColor != startFront[i]) != flipped)
                        chips[i].Flip(Chip.RevolveDirection.Left);
                }
                // A total difference of 0 means every asked colour lies face up as often as asked,
                // so the board is left in that solving layout.
                if (board.AbsDiffVektor() == 0)
                    return;
            }
            throw new InvalidOperationException("mission cannot be met");
        }

        private static Board LoadedBoard(int missionSet, int numberPlayers)
        {
            // The board is never put on a screen here, so it is loaded by hand; each caller builds
            // a GameDriver first so the game is set up.
            Board board = new Board(missionSet, numberPlayers);
            board.LoadContent();
            return board;
        }

        [Fact]
        public void HumanTurnOfThreeFlipsCountsATryAndPassesTheTurn()
        {
            GameDriver game = new GameDriver();
            game.Type(Keys.Enter);
            // The wait gives the playing screen time to start before the first status text is
            // checked.
            game.Wait(1.5);
            Assert.Contains("Player 1\nSolved: 0\nTrails: 0\n", game.Output.ToString());

            // The second W targets the chip that was just flipped. The test expects the False Chip
            // sound and no try to be counted.
            game.Type(Keys.W, Keys.W);
            Assert.Contains("sound: False Chip", game.Output.ToString());
            Assert.DoesNotContain("Trails: 1", game.Output.ToString());

            // Moving right before A and before D makes the second and third flips land on new
            // chips. The third flip ends the turn, counts one try (printed as Trails) and plays
            // the New Mission sound.
            game.Type(Keys.Right, Keys.A, Keys.Right, Keys.D);
            Assert.Contains("sound: New Mission", game.Output.ToString());
            Assert.Contains("Trails: 1\n", game.Output.ToString());
        }

        [Fact]
        public void LayoutBoxShowsTheTurnAndQuitBoxReturnsToTheMainMenu()
        {
            GameDriver game = new GameDriver();
            game.Type(Keys.Enter);
            game.Wait(1.5);
            game.Type(Keys.L);
            // L opens the layout box, which prints the rotation count left in the turn, the player
            // and the current mission.
            Assert.Contains("RotationCount, 3, \nPlayer, 1, \nCurrentMission, ", game.Output.ToString());
            game.Type(Keys.Escape);
            game.Wait(0.5);
            // Escape closes the box, after which two screens remain on the stack.
            Assert.Equal(2, game.ScreenManager.GetScreens().Length);

            // Escape opens the quit box and Enter confirms it, which must leave only the main
            // menu.
            game.Type(Keys.Escape, Keys.Enter);
            game.Wait(1);

            Assert.Equal(new[] { typeof(MainMenuScreen) }, game.ScreenManager.GetScreens().Select(screen => screen.GetType()));
        }

        [Fact]
        public void TurnedBoardIgnoresInputWhileTurningAndMirrorsItAfterwards()
        {
            GameDriver game = new GameDriver();
            Board board = new Board(1, 1);
            PlayingScreen playing = new PlayingScreen(board);
            // Adding the board and playing screens directly skips the menu and lets the test keep
            // hold of the Board and its Camera.
            game.ScreenManager.AddScreen(new BoardScreen(board));
            game.ScreenManager.AddScreen(playing);
            game.Wait(1.5);
            Chip start = playing.ActiveChip;

            // Q starts turning the board, and the W pressed during the turn must not flip the
            // active chip.
            game.Type(Keys.Q, Keys.W);
            Assert.True(board.Camera.IsFlipping);
            Assert.False(start.Flipped);

            game.Wait(1);
            Assert.Equal(Camera.BoardSide.Back, board.Camera.Side);
            game.Type(Keys.Left);
            // Once the back side faces the player, Left moves the cursor to x + 1, so the arrow
            // keys are mirrored.
            Assert.Same(board.GetChip(start.XPosition + 1, start.YPosition), playing.ActiveChip);
        }

        [Fact]
        public void ComputerPlaysASetByItselfToTheResults()
        {
            // Five solved missions is all of set 1. The results screen writes set 1's table to
            // tt1.xml under SavedGames in the home folder that GameTest sets.
            string output = PlayByComputer(1, "Highscore").Output.ToString();
            Assert.Contains("Solved: 5\n", output);
            Assert.Contains("New Highscore for Player 1:", output);
            Assert.True(File.Exists(Path.Combine(Folder, "SavedGames", "Transformer", "tt1.xml")));
        }

        [Fact]
        public void TwoComputerPlayersTakeTurnsAndAreRankedBySolvedMissions()
        {
            string output = PlayByComputer(2, "Winner").Output.ToString();
            Assert.Contains("Player 1\nSolved:", output);
            Assert.Contains("Player 2\nSolved:", output);
            Assert.Contains("Gold: " + OptionMemory.GetPlayerName(OptionMemory.Winner), output);
            // The set ends when the turn comes back to the player who took its last mission, so the
            // other player may be left with an unsolved one.
            Assert.InRange(OptionMemory.WinnerPoints + OptionMemory.SecondPoints, 4, 5);
            Assert.True(OptionMemory.WinnerPoints >= OptionMemory.SecondPoints);
            // Winner and Second are the player numbers 1 and 2 in either order, so they always add
            // up to 3.
            Assert.Equal(3, OptionMemory.Winner + OptionMemory.Second);
        }

        [Fact]
        public void SolvedMissionGivesTheNextOneAndTheLastFinishesTheSet()
        {
            new GameDriver();
            Board board = LoadedBoard(1, 1);
            int firstMission = board.CurrentMission;

            SolveCurrentMission(board);
            // After a solving layout, PlayerChange(1) returns 1, counts the mission for player 1
            // and deals a different one.
            Assert.Equal(1, board.PlayerChange(1));
            Assert.Equal(1, board.Players[1].SolvedMissions);
            Assert.NotEqual(firstMission, board.CurrentMission);
            Assert.False(board.IsMissionSetSolved());

            // Four more solved missions complete set 1's five. Each turn also counts one try, so
            // the test expects 5 tries against 5 solved missions.
            for (int mission = 2; mission <= 5; mission++)
            {
                SolveCurrentMission(board);
                board.PlayerChange(1);
            }
            Assert.True(board.IsMissionSetSolved());
            Assert.Equal(5, board.Players[1].SolvedMissions);
            Assert.Equal(5, board.Players[1].NumberTrials);
        }

        [Fact]
        public void UnsolvedTurnCountsATryAndKeepsTheMission()
        {
            new GameDriver();
            Board board = LoadedBoard(1, 1);
            int mission = board.CurrentMission;
            // The test needs an unsolved board. If the dealt layout happens to be solved, one chip
            // showing an asked colour is turned over to break it.
            if (board.AbsDiffVektor() == 0)
                board.Chips.First(chip => AI.missionColorVector[chip.FrontColor] != 0).Flip(Chip.RevolveDirection.Up);

            board.PlayerChange(1);

            Assert.Equal(mission, board.CurrentMission);
            // These arrays are indexed by player number, with index 0 left at 0, so {0, 1} is
            // player 1's single try.
            Assert.Equal(new[] { 0, 1 }, board.NumberTrials());
            Assert.Equal(new[] { 0, 0 }, board.SolvedMissions());
        }

        [Fact]
        public void MissionDifferencesCountTheAskedColoursFaceUp()
        {
            new GameDriver();
            Board board = LoadedBoard(1, 1);
            // Every chip shows its lower colour, so colours 0 to 4 lie face up 4, 3, 2, 1 and 0 times.
            foreach (Chip chip in board.Chips.Where(chip => chip.FrontColor > chip.BackColor))
                chip.Flip(Chip.RevolveDirection.Down);
            int[] faceUp = { 4, 3, 2, 1, 0 };

            board.DiffVektor();
            int[] asked = AI.missionColorVector;
            // Colours that are not asked give 0, and the others give face-up count minus asked
            // count; for example, colour 1 asked twice gives 3 - 2 = 1.
            int[] expected = Enumerable.Range(0, 5).Select(c => asked[c] == 0 ? 0 : faceUp[c] - asked[c]).ToArray();

            Assert.Equal(expected, board.DiffVector);
            Assert.Equal(expected.Sum(d => Math.Abs(d)), board.AbsDiffVektor());
            // AbsDiffVektor adds the absolute differences, while SumDiffVektor takes the absolute
            // value of the plain sum, so a surplus and a shortage cancel in it.
            Assert.Equal(Math.Abs(expected.Sum()), board.SumDiffVektor());
        }

        [Fact]
        public void ComputerDecisionFlipsAnUnflippedChip()
        {
            new GameDriver();
            Board board = LoadedBoard(1, 1);
            // Each of the fifty turns makes three decisions, and Memorize stores every flipped
            // place in AI's memory for later calls.
            for (int turn = 0; turn < 50; turn++)
            {
                board.ResetFlipped();
                for (int flip = 0; flip < 3; flip++)
                {
                    // The first argument counts the flips left in the turn: 3, then 2, then 1.
                    AI.Decision(3 - flip, board.AbsDiffVektor(), board.SumDiffVektor(), board.DiffVector,
                                board.FlippedVector(), board.FrontColorVector(), board.BackColorVector());
                    Chip chip = board.GetChip(AI.X, AI.Y);
                    // A decision must never pick a chip that was already flipped this turn.
                    Assert.False(chip.Flipped);
                    chip.Flip(Chip.RevolveDirection.Left);
                    // The test marks the chip itself, because the next decision reads the flags
                    // through FlippedVector.
                    chip.Flipped = true;
                    AI.Memorize(chip.XPosition, chip.YPosition);
                }
            }
        }

        [Fact]
        public void ArrowKeysDoNotMoveTheChipTheComputerChose()
        {
            GameDriver game = new GameDriver();
            // Player 1 is made computer-driven after start-up, so the playing screen built next
            // gives the turn to AI.
            OptionMemory.PlayerAI[1] = true;
            Board board = new Board(1, 1);
            game.ScreenManager.AddScreen(new BoardScreen(board));
            game.ScreenManager.AddScreen(new PlayingScreen(board));

            int checkedFlips = 0;
            // 6000 frames, which is 100 seconds of game time, is the limit for seeing six computer
            // flips.
            for (int frame = 0; frame < 6000 && checkedFlips < 6; frame++)
            {
                // Right is queued every other frame while the computer plays. Each frame that adds
                // a flipped chip must have flipped the chip at AI's chosen place, not one the
                // arrow moved to.
                if (frame % 2 == 0)
                    Keyboard.Enqueue(Keys.Right);
                int flipped = board.Chips.Count(chip => chip.Flipped);
                game.Frame();
                if (board.Chips.Count(chip => chip.Flipped) > flipped)
                {
                    Assert.True(board.GetChip(AI.X, AI.Y).Flipped);
                    checkedFlips++;
                }
            }
            Assert.Equal(6, checkedFlips);
        }

        // The ten chips of mission set 1, one for each pair of its five colours.
        private static readonly int[] PairFront = { 0, 0, 0, 0, 1, 1, 1, 2, 2, 3 };
        /// <summary>
        /// Chip i shows PairFront[i] on one side and PairBack[i] on the other; for example, chip 9
        /// has colour 3 on the front and 4 on the back.
        /// </summary>
        private static readonly int[] PairBack = { 1, 2, 3, 4, 2, 3, 4, 3, 4, 4 };

        /// <summary>Lets the computer choose among the chips of mission set 1, every colour asked for.</summary>
        private static int Decide(int rotationCount, int[] diff, bool[] flipped)
        {
            // AI keeps the asked colours in a static field, so the field is set again before every
            // decision.
            AI.missionColorVector = new[] { 1, 1, 1, 1, 1 };
            // The total and summed differences are derived from diff; for {0, 0, 0, -1, 1} they
            // are 2 and 0.
            AI.Decision(rotationCount, diff.Sum(d => Math.Abs(d)), Math.Abs(diff.Sum()), diff, flipped, PairFront, PairBack);
            // The chosen place is turned back into a chip index from 0 to 9.
            return AI.IndexCalculator(AI.X, AI.Y);
        }

        [Fact]
        public void ComputerFlipsTheRememberedChipThatShowsAMissingColourAndHidesAnExtraOne()
        {
            new GameDriver();
            AI.ForgetAll();
            for (int chip = 0; chip < 10; chip++)
                AI.memory[chip] = true;

            // Colour 3 is one short and colour 4 one too many; only chip 9 lies 3 up, 4 down.
            for (int decision = 0; decision < 20; decision++)
                Assert.Equal(9, Decide(3, new[] { 0, 0, 0, -1, 1 }, new bool[10]));
        }

        [Fact]
        public void ComputerFallsBackToAnyUnflippedChip()
        {
            new GameDriver();
            AI.ForgetAll();

            // Every colour is short, so no strategy finds a chip of its own.
            Assert.InRange(Decide(3, new[] { -1, -1, -1, -1, -1 }, new bool[10]), 0, 9);

            // Every chip except chip 0 is already flipped, so 0 is the only allowed choice.
            bool[] allButFirst = Enumerable.Range(0, 10).Select(chip => chip > 0).ToArray();
            int chosen = -1;
            // Running the decision in a task with a ten-second limit makes an endless search fail
            // the test instead of hanging it.
            Assert.True(Task.Run(() => chosen = Decide(3, new int[5], allButFirst)).Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(0, chosen);
        }

        [Fact]
        public void ChipIndexMapsToEveryPlaceOfTheBoardForEachColourCount()
        {
            new GameDriver();
            for (int missionSet = 1; missionSet <= 5; missionSet++)
            {
                OptionMemory.MissionSet = missionSet;
                OptionMemory.ReadMissionhead();
                // The layout of each set is chosen first, so that ChipComplement and the board
                // size match that set.
                OptionMemory.ChooseLayout();
                Board board = new Board(missionSet, 1);

                HashSet<Chip> found = new HashSet<Chip>();
                for (int index = 0; index < OptionMemory.ChipComplement; index++)
                {
                    int x = AI.XCalculator(index);
                    int y = AI.YCalculator(index);
                    Assert.Equal(index, AI.IndexCalculator(x, y));
                    // Every index must come back unchanged through XCalculator and YCalculator and
                    // reach a chip not found before. Together with the count check, this makes the
                    // mapping a one-to-one match between indices and chips.
                    Assert.True(found.Add(board.GetChip(x, y)));
                }
                Assert.Equal(board.Chips.Count(), found.Count);
            }
        }
    }
}
