/*
 * A chip of the results screen. Reset puts it in front of the camera at a random place, turn and
 * spin; each Update lets it fall toward negative Z while it spins.
 */
using Microsoft.Xna.Framework;

namespace Transformer
{
    class FallingChip
    {
        private Vector3 position;
        private Vector3 spinAxis;
        private float angle;
        private float spinSpeed;
        private float fallSpeed;

        public Vector3 Position
        {
            get { return position; }
        }

        public Matrix WorldTransform
        {
            get { return Matrix.CreateFromAxisAngle(spinAxis, angle) * Matrix.CreateTranslation(position); }
        }

        public Vector2 TexCoordScale { get; set; }
        public Vector2 TexCoordTranslationFront { get; set; }
        public Vector2 TexCoordTranslationBack { get; set; }

        public void Reset()
        {
            position = new Vector3(RandomHelper.Next(-300f, 300f), RandomHelper.Next(-200f, 200f), RandomHelper.Next(-2000f, 300f));
            spinAxis = Vector3.Normalize(new Vector3(RandomHelper.Next(-1f, 1f), 1, RandomHelper.Next(-1f, 1f)));
            angle = RandomHelper.Next(0f, 2 * MathHelper.Pi);
            spinSpeed = RandomHelper.Next(1f, 4f);
            fallSpeed = RandomHelper.Next(200f, 600f);
        }

        public void Update(GameTime gameTime)
        {
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            position.Z -= fallSpeed * seconds;
            angle += spinSpeed * seconds;
        }
    }
}
