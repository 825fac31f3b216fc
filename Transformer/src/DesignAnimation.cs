/*
 * Steps through the cells of a design picture laid out in a grid and draws the current cell.
 * SetAnimation takes the cells across, the cells down, a cell's width and height in pixels and the
 * seconds a cell is shown; Update moves on by the seconds passed and starts again after the last.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Transformer
{
    class DesignAnimation : GameComponent
    {
        private int cellsAcross;
        private int cellsDown;
        private int cellWidth;
        private int cellHeight;
        private float secondsPerCell;
        private float secondsInCell;
        private int currentCell;

        public DesignAnimation(Game game)
            : base(game)
        {
        }

        public void SetAnimation(int cellsAcross, int cellsDown, int cellWidth, int cellHeight, float secondsPerCell)
        {
            this.cellsAcross = cellsAcross;
            this.cellsDown = cellsDown;
            this.cellWidth = cellWidth;
            this.cellHeight = cellHeight;
            this.secondsPerCell = secondsPerCell;
            secondsInCell = 0;
            currentCell = 0;
        }

        public void Update(float seconds)
        {
            secondsInCell += seconds;
            while (secondsInCell >= secondsPerCell)
            {
                secondsInCell -= secondsPerCell;
                currentCell = (currentCell + 1) % (cellsAcross * cellsDown);
            }
        }

        public void Draw(SpriteBatch spriteBatch, Texture2D texture, Rectangle destination, Color color)
        {
            Rectangle source = new Rectangle(currentCell % cellsAcross * cellWidth, currentCell / cellsAcross * cellHeight,
                                             cellWidth, cellHeight);
            spriteBatch.Draw(texture, destination, source, color);
        }
    }
}
