/*
 * Looks at the middle of the board from a distance on +Z. Flip swings the camera half a turn round
 * the board's vertical axis over one second; while it swings IsFlipping is true, and when it
 * arrives Side names the other side of the board.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Transformer
{
    public class Camera
    {
        public enum FlipDirection { Left, Right }
        public enum BoardSide { Front, Back }

        private const float FlipDuration = 1.0f;
        private const float FarPlane = 10000.0f;

        private float distance;
        /// <summary>
        /// Angle of the camera round the vertical axis; 0 looks at the front of the board.
        /// </summary>
        private float angle;
        private float flipStartAngle;
        private float flipTargetAngle;
        private float flipTime;
        private bool isFlipping;
        private BoardSide side = BoardSide.Front;

        private Vector3 position;
        private Matrix viewMatrix;
        private Matrix projectionMatrix;

        public Camera(float distance)
        {
            this.distance = distance;

            Viewport viewport = Transformer.Instance.GraphicsDevice.Viewport;
            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4,
                (float)viewport.Width / viewport.Height, 1, FarPlane);
            UpdateView();
        }

        public Vector3 Position
        {
            get { return position; }
        }

        public Matrix ViewMatrix
        {
            get { return viewMatrix; }
        }

        public Matrix ProjectionMatrix
        {
            get { return projectionMatrix; }
        }

        public bool IsFlipping
        {
            get { return isFlipping; }
        }

        public BoardSide Side
        {
            get { return side; }
        }

        /// <summary>
        /// Starts half a turn to the left or right; a flip already under way is not disturbed.
        /// </summary>
        public void Flip(FlipDirection direction)
        {
            if (isFlipping)
            {
                return;
            }

            isFlipping = true;
            flipTime = 0;
            flipStartAngle = angle;
            flipTargetAngle = angle + (direction == FlipDirection.Left ? -MathHelper.Pi : MathHelper.Pi);
        }

        public void Update(GameTime gameTime)
        {
            if (!isFlipping)
            {
                return;
            }

            flipTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (flipTime >= FlipDuration)
            {
                angle = flipTargetAngle;
                isFlipping = false;
                side = side == BoardSide.Front ? BoardSide.Back : BoardSide.Front;
            }
            else
            {
                angle = flipStartAngle + (flipTargetAngle - flipStartAngle) * flipTime / FlipDuration;
            }
            UpdateView();
        }

        private void UpdateView()
        {
            position = new Vector3(distance * (float)Math.Sin(angle), 0, distance * (float)Math.Cos(angle));
            viewMatrix = Matrix.CreateLookAt(position, Vector3.Zero, Vector3.Up);
        }
    }
}
