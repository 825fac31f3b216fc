/*
 * Runs Program.Main with keys fed through standard input, one key name per line, and checks the
 * printed text. The first test looks for the main menu and the exit confirmation; the second opens
 * the options and looks for their starting values. Console input and output are redirected before
 * each run.
 */
using System;
using System.IO;
using Xunit;

namespace Transformer.Tests
{
    public class StartTests : GameTest
    {
        private static string RunProgram(string keys)
        {
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(keys));
            Console.SetOut(output);
            Program.Main();
            return output.ToString();
        }

        [Fact]
        public void StartShowsMainMenuAndExitEndsTheProgramAfterConfirmation()
        {
            // Escape asks whether to exit and Enter confirms, which lets Main return.
            string output = RunProgram("Escape\nEnter\n");

            Assert.Contains("Play Game\nOptions\nExit\nMain Menu\n", output);
            Assert.Contains("Are you sure you want to exit Transformer?", output);
        }

        [Fact]
        public void DownAndEnterOpenTheOptionScreenWithItsValues()
        {
            string output = RunProgram("Down\nEnter\nEscape\nEnter\n");

            Assert.Contains("With 6 Colors", output);
            Assert.Contains("Beginner", output);
            Assert.Contains("Possible: 6", output);
            Assert.Contains("Student", output);
        }
    }
}
