/*
 * The first screen: Play Game starts a board for the chosen mission set and number of players,
 * Options opens the option screen, and Exit, like cancelling, asks before the game ends.
 */
using System;

namespace Transformer
{
    class MainMenuScreen : MenuScreen
    {
        public MainMenuScreen()
            : base("Main Menu")
        {
            MenuEntry playGameMenuEntry = new MenuEntry("Play Game");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry exitMenuEntry = new MenuEntry("Exit");

            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            exitMenuEntry.Selected += OnCancel;

            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        /// <summary>
        /// The board screen draws the board; the playing screen over it takes the turns.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, EventArgs e)
        {
            Board board = new Board(OptionMemory.MissionSet, OptionMemory.NumberPlayers);
            ScreenManager.AddScreen(new BoardScreen(board));
            ScreenManager.AddScreen(new PlayingScreen(board));
            ExitScreen();
        }

        void OptionsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new OptionMenuScreen());
            ExitScreen();
        }

        protected override void OnCancel()
        {
            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Are you sure you want to exit Transformer?");
            confirmExitMessageBox.Accepted += (sender, e) => ScreenManager.Game.Exit();
            ScreenManager.AddScreen(confirmExitMessageBox);
        }
    }
}
