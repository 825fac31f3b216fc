/*
 * A small chip over the board that shows one colour of the current mission. It is drawn like a
 * board chip and sways gently about its vertical axis instead of being flipped.
 */
using System;
using Microsoft.Xna.Framework;

namespace Transformer
{
    class MissionChip : Chip
    {
        public MissionChip(int frontColor, int backColor)
        {
            FrontColor = frontColor;
            BackColor = backColor;
        }

        public override void Update(GameTime gameTime)
        {
            orientation = Matrix.CreateRotationY((float)Math.Sin(gameTime.TotalGameTime.TotalSeconds * 2) * 0.3f);
        }
    }
}
