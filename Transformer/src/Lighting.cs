/*
 * The light of the 3D scenes. It hangs above the camera and follows it, so the side of the board
 * that is looked at is always lit.
 */
using Microsoft.Xna.Framework;

namespace Transformer
{
    class Lighting
    {
        private static readonly Vector3 offset = new Vector3(0, 100, 0);
        private Vector3 position;

        public Vector3 Position
        {
            get { return position; }
        }

        public void Update(GameTime gameTime, Camera camera)
        {
            position = camera.Position + offset;
        }
    }
}
