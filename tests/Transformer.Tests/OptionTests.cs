/*
 * Drives the option screen by key presses and checks what the static OptionMemory holds
 * afterwards. The tests cover saved choices surviving a restart, Back dropping them, values
 * stopping at their limits, a file with three players, and the mission set fixing colours, layout
 * and memory cap. A restart is a second GameDriver built in the same folder, so it starts from
 * whatever Save wrote to the copied options.xml.
 */
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Transformer.Tests
{
    public class OptionTests : GameTest
    {
        [Fact]
        public void SavedOptionsAreShownAfterARestart()
        {
            GameDriver game = new GameDriver();
            // The option screen starts on Back (entry 10); Down passes Save (11) to the first entry.
            game.Type(Keys.Down, Keys.Enter, Keys.Down, Keys.Down);
            game.Type(Keys.Enter);                          // players 1 -> 2
            game.Type(Keys.Down, Keys.Down, Keys.Enter);    // design 1 -> 2
            game.Type(Keys.Down, Keys.Down, Keys.Enter);    // mission set 2
            game.Type(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Enter);   // cleverness 2 -> 1
            // Output collects the text of every frame drawn so far, so these checks only show that
            // the new values were printed at some point, not that they are on screen now.
            Assert.Contains("With 9 Colors", game.Output.ToString());
            Assert.Contains("Apprentice", game.Output.ToString());
            Assert.Contains("Possible: 9", game.Output.ToString());
            Assert.Contains("Pupil", game.Output.ToString());
            game.Type(Keys.Down, Keys.Down, Keys.Enter);   // Save
            // A second of frames gives the option screen time to leave before the top of the
            // stack, which is the last entry of GetScreens, is checked.
            game.Wait(1);
            Assert.IsType<MainMenuScreen>(game.ScreenManager.GetScreens()[game.ScreenManager.GetScreens().Length - 1]);

            // Building a second driver starts the game again from the saved files.
            new GameDriver();

            Assert.Equal(2, OptionMemory.NumberPlayers);
            Assert.Equal(2, OptionMemory.MissionDesign);
            // No key sets MaxDesignColor, MaxColor or Obliviousness; the test expects them to
            // follow from design 2, mission set 2 and cleverness 1.
            Assert.Equal(9, OptionMemory.MaxDesignColor);
            Assert.Equal(2, OptionMemory.MissionSet);
            Assert.Equal(6, OptionMemory.MaxColor);
            Assert.Equal(1, OptionMemory.Cleverness);
            Assert.Equal(9, OptionMemory.Obliviousness);
            Assert.Equal("Player 2", OptionMemory.GetPlayerName(2));
            Assert.True(OptionMemory.PlayerAI[2]);
        }

        [Fact]
        public void BackLeavesTheSavedOptionsAsTheyWere()
        {
            GameDriver game = new GameDriver();
            game.Type(Keys.Down, Keys.Enter, Keys.Down, Keys.Down, Keys.Enter);   // players 1 -> 2
            game.Type(Keys.Up, Keys.Up, Keys.Enter);                              // Back

            // Had Back kept the change, the restarted game would report 2 players.
            new GameDriver();

            Assert.Equal(1, OptionMemory.NumberPlayers);
        }

        [Fact]
        public void OptionChangesStayWithinTheirBounds()
        {
            GameDriver game = new GameDriver();
            // This opens the options and leaves the cursor on Save, the same start as the first
            // test.
            game.Type(Keys.Down, Keys.Enter, Keys.Down);
            // Three Enters on the raise entry still leave 2, so the count stops at 2 however often
            // it is pressed.
            game.Type(Keys.Down, Keys.Enter, Keys.Enter, Keys.Enter);             // players up from 1
            Assert.Equal(2, OptionMemory.NumberPlayers);
            // Three Enters on the lower entry stop at 1 in the same way.
            game.Type(Keys.Down, Keys.Enter, Keys.Enter, Keys.Enter);             // players down from 2
            Assert.Equal(1, OptionMemory.NumberPlayers);
            // Ten Enters are more than the memory can rise, so it must settle at MaxMemoryAmount.
            game.Type(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down);
            for (int i = 0; i < 10; i++)
                game.Type(Keys.Enter);                                            // memory up from 4
            Assert.Equal(OptionMemory.MaxMemoryAmount, OptionMemory.MemoryAmount);
            game.Type(Keys.Down, Keys.Down, Keys.Enter, Keys.Enter);              // cleverness up from 2
            Assert.Equal(3, OptionMemory.Cleverness);
            // No key sets Obliviousness; the test expects 54 with cleverness 3, just as the first
            // test expects 9 with cleverness 1.
            Assert.Equal(54, OptionMemory.Obliviousness);
        }

        [Fact]
        public void ThreePlayersFromTheFileCanBeLowered()
        {
            string file = Path.Combine(Folder, "Content", "xml", "options.xml");
            // Editing the copied file before the driver starts gives three players, a count that
            // the raise entry alone does not reach.
            File.WriteAllText(file, File.ReadAllText(file).Replace("<NumberPlayers>1<", "<NumberPlayers>3<"));
            GameDriver game = new GameDriver();
            // The third player gets no name from the file, so the test expects GetPlayerName to
            // return an empty string for it.
            Assert.Equal("", OptionMemory.GetPlayerName(3));

            game.Type(Keys.Down, Keys.Enter, Keys.Down, Keys.Down, Keys.Down, Keys.Enter);   // players down from 3
            // One Enter on the lower entry goes from 3 to 2, so lowering still works from above
            // the screen's own limit.
            Assert.Equal(2, OptionMemory.NumberPlayers);
        }

        [Fact]
        public void MissionSetChoosesColoursLayoutAndCapsTheMemory()
        {
            new GameDriver();
            OptionMemory.MemoryAmount = 20;
            OptionMemory.MissionSet = 2;
            // The header of set 2 is read before the layout is chosen. The test then expects 6
            // colours, a 5 by 3 board of 15 chips, a memory cap of 9, and the asked memory of 20
            // lowered to that cap.
            OptionMemory.ReadMissionhead();
            OptionMemory.ChooseLayout();

            Assert.Equal(6, OptionMemory.MaxColor);
            Assert.Equal(new[] { 5, 3, 15, 9 }, new[] { OptionMemory.Width, OptionMemory.Height, OptionMemory.ChipComplement, OptionMemory.MaxMemoryAmount });
            Assert.Equal(9, OptionMemory.MemoryAmount);
        }
    }
}
