/*
 * Runs the turns on the board, one player after another. Each turn allows three chip flips, made
 * from directional input by a human or chosen by the AI after a delay. Update makes the selected
 * chip's glow pulse. HandleInput moves the selection, flips chips and counts down
 * board.RotationCount; at zero it passes the turn and clears the per-turn flipped marks. When the
 * mission set is solved it ranks the players into OptionMemory, closes itself and every
 * BoardScreen, and opens the completed screen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Transformer
{
    class PlayingScreen : GameScreen
    {
        Board board;

        /// <summary>
        /// ones stays true while the AI still has to choose its next chip, so AI.Decision runs once
        /// per flip. first adds a one-off 700 ms delay before the AI's first flip and is cleared as
        /// soon as a human plays.
        /// </summary>
        bool ones = true, first = true;

        /// <summary>
        /// Grid coordinates of the selected chip. ActiveChip looks them up on every access, so it
        /// is null when no chip sits at that slot.
        /// </summary>
        int activeChipX;
        int activeChipY;
        public Chip ActiveChip
        {
            get
            {
                return board.GetChip(activeChipX, activeChipY);
            }
        }

        bool error;

        /// <summary>
        /// Stored by Update so HandleInput, which receives no GameTime, can time the AI flips.
        /// </summary>
        GameTime gameTime;
        /// <summary>
        /// Game time of the last flip or turn change. AI flips wait until waitingTime milliseconds
        /// have passed since then.
        /// </summary>
        TimeSpan lastFlipTime;
        double waitingTime;

        public PlayingScreen(Board board)
        {
            this.board = board;
            // The selection starts in row Height-1, column 0. If that slot holds no chip it moves
            // one column right.
            activeChipY = OptionMemory.Height-1;
            activeChipX = 0;
            if (ActiveChip == null)
                activeChipX++;
            // Marked as a popup so the board screen underneath keeps being shown.
            IsPopup = true;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            this.gameTime = gameTime;

            if (ActiveChip != null)
            {
                double time = gameTime.TotalRealTime.TotalSeconds;

                float pulsar = 0.8f;
                float baseline = 0.1f;
                float amplitude = 0.25f;
                // With pulsar 0.8 the sine repeats every 2.5 seconds, so GlowScale swings between
                // -0.15 and 0.35 around the 0.1 baseline. Real time drives it, so the pulse keeps
                // running at a steady rate.
                ActiveChip.GlowScale = (float)Math.Sin(pulsar * time * Math.PI) * amplitude + baseline;
            }
        }

        public override void HandleInput(InputState input)
        {
            // Accepting the confirmation box goes through QuitMessageBoxAccepted and returns to
            // the main menu. The rest of this method still runs in the same frame.
            if (input.MenuCancel)
            {               
                MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Are you sure you want to quit this game?\nYour progress will be lost");
                confirmQuitMessageBox.Accepted += QuitMessageBoxAccepted;
                ScreenManager.AddScreen(confirmQuitMessageBox);
            }

            //während Rotation werden Eingaben ignoriert
            if (board.Camera.IsFlipping || board.Transition)
                return;

            // On a computer turn, a chip is chosen once and then flipped left when the delay has
            // passed.
            if (board.Players[board.CurrentPlayer].IsAI)
            {
                double milliseconds = gameTime.TotalGameTime.TotalMilliseconds;
                double lastFlipMilliseconds = lastFlipTime.TotalMilliseconds;
                // Decision gets the remaining flips and the board's difference, flip and colour
                // vectors. Only when it returns true are AI.X and AI.Y taken as the next chip.
                if (ones && AI.Decision(board.RotationCount, board.AbsDiffVektor(), board.SumDiffVektor(), board.DiffVector, board.FlippedVector(), board.FrontColorVector(), board.BackColorVector()))
                {
                    SetActiveChip(AI.X, AI.Y);
                    ones = false;

                    if (first)
                    {
                        // Worked example: a decision at 5000 ms gives waitingTime 5700. With
                        // lastFlipTime still zero, the flip fires once total time passes 5700 ms,
                        // which is 700 ms after the decision.
                        waitingTime = milliseconds + 700;
                        first = false;
                    }
                }

                if (milliseconds - lastFlipMilliseconds > waitingTime)
                {
                    // Like a human flip, each AI flip costs one rotation, marks the chip as
                    // flipped for this turn and is recorded with AI.Memorize.
                    ActiveChip.Flip(Chip.RevolveDirection.Left);
                    board.RotationCount--;
                    ActiveChip.Flipped = true;
                    AI.Ready = false;
                    AI.Memorize(ActiveChip.XPosition, ActiveChip.YPosition);

                    lastFlipTime = gameTime.TotalGameTime;
                    ones = true;

                    // Later AI flips wait OptionMemory.AIWaitingTime ms after this one. Setting
                    // ones back to true lets the AI choose again on the next frame.
                    waitingTime = OptionMemory.AIWaitingTime;
                }
            }
            else
            {
                // A human turn cancels the initial AI delay and sets waitingTime to 1000. A
                // computer player following a human therefore waits one second after the turn
                // change before its first flip.
                first = false;
                waitingTime = 1000;

                if (input.FlipCameraLeft)
                    board.Camera.Flip(Camera.FlipDirection.Left);
                else if (input.FlipCameraRight)
                    board.Camera.Flip(Camera.FlipDirection.Right);
                else if (input.FlipUp)
                {
                    // A chip can be flipped only once per turn. A second try plays an error sound
                    // and costs no rotation.
                    if (!ActiveChip.Flipped)
                    {
                        // Seen from the back, up and down appear mirrored, so the direction is
                        // swapped to match what the player sees.
                        if (board.Camera.Side == Camera.BoardSide.Front)
                            ActiveChip.Flip(Chip.RevolveDirection.Up);
                        else
                            ActiveChip.Flip(Chip.RevolveDirection.Down);
                        board.RotationCount--;
                        ActiveChip.Flipped = true;
                        AI.Memorize(ActiveChip.XPosition, ActiveChip.YPosition);
                    }
                    else
                        Audio.Play("False Chip");
                }
                else if (input.FlipDown)
                {
                    if (!ActiveChip.Flipped)
                    {
                        if (board.Camera.Side == Camera.BoardSide.Front)
                            ActiveChip.Flip(Chip.RevolveDirection.Down);
                        else
                            ActiveChip.Flip(Chip.RevolveDirection.Up);
                        board.RotationCount--;
                        ActiveChip.Flipped = true;
                        AI.Memorize(ActiveChip.XPosition, ActiveChip.YPosition);
                    }
                    else
                        Audio.Play("False Chip");
                }
                else if (input.FlipLeft)
                {
                    if (!ActiveChip.Flipped)
                    {
                        ActiveChip.Flip(Chip.RevolveDirection.Left);
                        board.RotationCount--;
                        ActiveChip.Flipped = true;
                        AI.Memorize(ActiveChip.XPosition, ActiveChip.YPosition);
                    }
                    else
                        Audio.Play("False Chip");
                }
                else if (input.FlipRight)
                {
                    if (!ActiveChip.Flipped)
                    {
                        ActiveChip.Flip(Chip.RevolveDirection.Right);
                        board.RotationCount--;
                        ActiveChip.Flipped = true;
                        AI.Memorize(ActiveChip.XPosition, ActiveChip.YPosition);
                    }
                    else
                        Audio.Play("False Chip");
                }
                else if (input.ShowLayout)
                {
                    // Shows the rotation count, current player and current mission in a box.
                    // Accepting it also leads back to the main menu, as the quit box does.
                    MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("RotationCount, " + board.RotationCount + ", " + "\nPlayer, " + board.CurrentPlayer + ", \nCurrentMission, " + board.CurrentMission);
                    confirmQuitMessageBox.Accepted += QuitMessageBoxAccepted;
                    ScreenManager.AddScreen(confirmQuitMessageBox);
                }
            }

            // On a human turn, moves the selection by the menu directions.
            if (!board.Players[board.CurrentPlayer].IsAI)
                HandleChipSelection(input);

            // All three flips of the turn are used up, so the budget is refilled and the turn
            // passes on.
            if (board.RotationCount == 0)
            {
                board.RotationCount = 3;
                int nextPlayer = board.PlayerChange(board.CurrentPlayer);

                // When PlayerChange returns 0, this screen and the board screens close and a
                // notice box is shown. Accepting the notice opens the main menu.
                if (nextPlayer == 0)
                {
                    ExitScreen();
                    foreach (GameScreen screen in ScreenManager.GetScreens())
                        if (screen is BoardScreen)
                            screen.ExitScreen();

                    MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Anzahl der Spieler ist Grösser als die Anzahl der Missions\nBitte in den Optionen entsprechend anpassen.\n", true);
                    confirmQuitMessageBox.Accepted += QuitMessageBoxAccepted;
                    ScreenManager.AddScreen(confirmQuitMessageBox);
                    return;
                }
                board.CurrentPlayer = nextPlayer;

                //prüft ob schon 3 aktive chips aufgedeckt wurden, wenn ja, muss der Wert zurückgesetzt werden.
                board.ResetFlipped();

                // Restarts the AI delay from the moment the turn changes.
                lastFlipTime = gameTime.TotalGameTime;

                if (board.IsMissionSetSolved())
                {
                    int numberplayers = OptionMemory.NumberPlayers;
                    // With a single player, the recorded score is NumberTrials rather than solved
                    // missions.
                    if (numberplayers == 1)
                    {
                        OptionMemory.Winner = 1;
                        OptionMemory.WinnerPoints = board.Players[1].NumberTrials;
                    }
                    else
                    {
                        // Builds pairs of {player number, solved missions}. Players are numbered
                        // from 1 in board.Players.
                        List<int[]> winnerlist = new List<int[]>();
                        for (int g = 1; g <= numberplayers; g++)
                        {
                            int[] ps = new int[2];
                            ps[0] = g;
                            ps[1] = board.Players[g].SolvedMissions;
                            winnerlist.Add(ps);
                        }

                        int[] temp1, temp2;
                        // Bubble sort, descending by solved missions. Swapping only on strictly
                        // fewer keeps tied players in player order. Example: (1,2),(2,5),(3,3)
                        // becomes (2,5),(3,3),(1,2).
                        for (int q = 0; q < numberplayers + 1; q++)
                            for (int w = 1; w < numberplayers; w++)
                            {
                                temp1 = winnerlist[w - 1];
                                temp2 = winnerlist[w];

                                if (temp1[1] < temp2[1])
                                {
                                    winnerlist[w - 1] = temp2;
                                    winnerlist[w] = temp1;
                                }
                            }
                        // Up to four places are copied into OptionMemory, where the results screen
                        // can read them.
                        if (numberplayers > 1)
                        {
                            temp1 = winnerlist[0];
                            OptionMemory.Winner = temp1[0];
                            OptionMemory.WinnerPoints = temp1[1];
                        }
                        if (numberplayers >= 2)
                        {
                            temp1 = winnerlist[1];
                            OptionMemory.Second = temp1[0];
                            OptionMemory.SecondPoints = temp1[1];
                        }
                        if (numberplayers >= 3)
                        {
                            temp1 = winnerlist[2];
                            OptionMemory.Third = temp1[0];
                            OptionMemory.ThirdPoints = temp1[1];
                        }
                        if (numberplayers == 4)
                        {
                            temp1 = winnerlist[3];
                            OptionMemory.Fourth = temp1[0];
                            OptionMemory.FourthPoints = temp1[1];
                        }
                    }
                    // This screen and the board close first, so only the results screen remains.
                    ExitScreen();
                    foreach (GameScreen screen in ScreenManager.GetScreens())
                        if (screen is BoardScreen)
                            screen.ExitScreen();

                    ScreenManager.AddScreen(new CompletedScreen());
                }
            }
        }

        void QuitMessageBoxAccepted(object sender, EventArgs e)
        {
            ExitToMenu();
        }
        /// <summary>
        /// Closes the game screens and returns to the main menu. Every message box this screen
        /// opens ends up here when accepted.
        /// </summary>
        void ExitToMenu()
        {
            ExitScreen();
            foreach (GameScreen screen in ScreenManager.GetScreens())
                if (screen is BoardScreen)
                    screen.ExitScreen();

            ScreenManager.AddScreen(new MainMenuScreen());
        }

        /// <summary>
        /// Moves the selection one step in the pressed direction, or two steps to jump over a
        /// single empty slot. If neither target lies on the board with a chip on it, the selection
        /// stays. Example: from (2,3), pressing right with (3,3) empty and (4,3) filled selects
        /// (4,3).
        /// </summary>
        void HandleChipSelection(InputState input)
        {
            int deltaX = 0, deltaY = 0;
            if (input.MenuUp)
                deltaY = 1;
            else if (input.MenuDown)
                deltaY = -1;
            else if (input.MenuLeft)
                deltaX = -1;
            else if (input.MenuRight)
                deltaX = 1;

            // From the back the columns appear mirrored, so horizontal movement is reversed.
            if (board.Camera.Side == Camera.BoardSide.Back)
                deltaX *= -1;

            for (int mod = 1; mod<=2; mod++)
            {
                int x = activeChipX + deltaX * mod;
                int y = activeChipY + deltaY * mod;

                if (0 <= x && x < OptionMemory.Width && 0 <= y && y < OptionMemory.Height && board.GetChip(x,y) != null)
                {
                    SetActiveChip(x, y);
                    return;
                }
            }
        }

        /// <summary>
        /// Clears the glow of the chip being left so only the selected chip pulses. Reselecting the
        /// same chip does nothing.
        /// </summary>
        void SetActiveChip(int x, int y)
        {
            if (activeChipX == x && activeChipY == y)
                return;

            if (ActiveChip != null)
                ActiveChip.GlowScale = 0.0f;

            activeChipX = x;
            activeChipY = y;
        }
    }
}
