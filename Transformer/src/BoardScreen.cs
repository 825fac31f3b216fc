/*
 * Wraps one Board as a managed screen: loading, unloading and each update go straight to the
 * board. While the screen transitions on or off, every chip, every mission chip and the board
 * alpha fade by the same factor. Draw renders the board first and then overlays the current
 * player's name, solved missions and tries in the top-left corner, each as a shadowed line.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Transformer
{
    /// <summary>
    /// Background screen can process only one level 
    /// </summary>
    class BoardScreen : GameScreen
    {
        private Board board;

        public BoardScreen(Board board)
        {
            this.board = board;
            TransitionOnTime = Transformer.TransitionTime;
            TransitionOffTime = System.TimeSpan.FromSeconds(0.75);
        }
        public override void LoadContent()
        {
            board.LoadContent();
            base.LoadContent();
        }
        public override void UnloadContent()
        {
            board.UnloadContent();
            base.UnloadContent();
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            board.Update(gameTime);
            // Cleared every frame and set again only inside the transition branch, so the board
            // sees true exactly on frames where the fade applies, after its own Update has already
            // run.
            board.Transition = false;
            if (ScreenState == ScreenState.TransitionOff
                || ScreenState == ScreenState.TransitionOn)
            {

                foreach (Chip chip in board.Chips)
                {
                    // The fade factor is 1 - TransitionPosition, so a position of 0.25 draws chips
                    // at 0.75.
                    chip.ColorOverride = 1.0f - TransitionPosition;
                }
                foreach (MissionChip chip in board.MissionChips)
                {
                    chip.ColorOverride = 1.0f - TransitionPosition;
                }
                board.Alpha = 1.0f - TransitionPosition;
                board.Transition = true;
            }
        }
        public override void Draw(GameTime gameTime)
        {            
            board.Draw();

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.FontBig;
            
            Color colStroke = new Color(250, 200, 50);
            Color colFill = new Color(50, 25, 0);

            int[] numberTrials = board.NumberTrials();

            int[] solvedMissions = board.SolvedMissions();



            string strName = OptionMemory.GetPlayerName(board.CurrentPlayer);
            // Both arrays are indexed by CurrentPlayer, so they must hold at least CurrentPlayer +
            // 1 entries.
            string strTrials = "Trails: "+numberTrials[board.CurrentPlayer].ToString();
            string strMissions = "Solved: " + solvedMissions[board.CurrentPlayer].ToString();

            
            spriteBatch.Begin();
            // Each line is drawn twice at the same depth: the dark fill 2 pixels left of and 2
            // below the light stroke, then the stroke. With the default SpriteBatch Begin the
            // later call lands on top, so the fill shows as a shadow.
            spriteBatch.DrawString(font, strName, new Vector2(20, 10), colFill,
                                    0, Vector2.Zero, .5f, SpriteEffects.None, 0.1f);
            spriteBatch.DrawString(font, strName, new Vector2(22, 8), colStroke,
                                    0, Vector2.Zero, .5f, SpriteEffects.None, 0.1f);

            spriteBatch.DrawString(font, strMissions, new Vector2(20, 42), colFill,
                                    0, Vector2.Zero, .4f, SpriteEffects.None, 0.1f);
            spriteBatch.DrawString(font, strMissions, new Vector2(22, 40), colStroke,
                                    0, Vector2.Zero, .4f, SpriteEffects.None, 0.1f);

            spriteBatch.DrawString(font, strTrials, new Vector2(20, 72), colFill,
                                    0, Vector2.Zero, .4f, SpriteEffects.None, 0.1f);
            spriteBatch.DrawString(font, strTrials, new Vector2(22, 70), colStroke,
                                    0, Vector2.Zero, .4f, SpriteEffects.None, 0.1f);

            spriteBatch.End();
        }
    }
}
