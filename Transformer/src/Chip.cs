/*
 * One two-coloured chip of the board. Flip turns it over: from that moment the colour that was
 * behind is the front colour, while Update animates the half turn about the axis of the direction.
 * Draw sets the board's lighting effect for the chip (its design texture cells, glow and colour
 * override) and draws the Front and Back parts of the model with their own texture cells.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Transformer
{
    class Chip
    {
        public enum RevolveDirection { Up, Down, Left, Right }

        private const float FlipDuration = 0.5f;

        /// <summary>
        /// How far the half turn of the last flip has come, from 0 to 1.
        /// </summary>
        private float flipProgress = 1;
        private Vector3 flipAxis;

        /// <summary>
        /// The turn of the chip about its centre, drawn before it is moved to its place.
        /// </summary>
        protected Matrix orientation = Matrix.Identity;

        public Chip()
        {
            ColorOverride = 1.0f;
        }

        public int XPosition { get; set; }
        public int YPosition { get; set; }
        public int FrontColor { get; set; }
        public int BackColor { get; set; }

        /// <summary>
        /// Set when the chip is flipped in the current turn; a chip is flipped once a turn.
        /// </summary>
        public bool Flipped { get; set; }

        public float GlowScale { get; set; }
        public float ColorOverride { get; set; }
        public Vector2 TexCoordScale { get; set; }
        public Vector2 TexCoordTranslationFront { get; set; }
        public Vector2 TexCoordTranslationBack { get; set; }

        /// <summary>
        /// Swaps the colours and their texture cells at once. The chip then stands half a turn
        /// round, so it looks as before, and Update turns it back to show the new front.
        /// </summary>
        public void Flip(RevolveDirection direction)
        {
            int color = FrontColor;
            FrontColor = BackColor;
            BackColor = color;

            Vector2 translation = TexCoordTranslationFront;
            TexCoordTranslationFront = TexCoordTranslationBack;
            TexCoordTranslationBack = translation;

            switch (direction)
            {
                case RevolveDirection.Up:
                    flipAxis = new Vector3(1, 0, 0);
                    break;
                case RevolveDirection.Down:
                    flipAxis = new Vector3(-1, 0, 0);
                    break;
                case RevolveDirection.Left:
                    flipAxis = new Vector3(0, 1, 0);
                    break;
                case RevolveDirection.Right:
                    flipAxis = new Vector3(0, -1, 0);
                    break;
            }
            flipProgress = 0;
            orientation = Matrix.CreateFromAxisAngle(flipAxis, MathHelper.Pi);
        }

        public virtual void Update(GameTime gameTime)
        {
            if (flipProgress < 1)
            {
                flipProgress = Math.Min(1, flipProgress + (float)gameTime.ElapsedGameTime.TotalSeconds / FlipDuration);
                orientation = Matrix.CreateFromAxisAngle(flipAxis, MathHelper.Pi * (1 - flipProgress));
            }
        }

        public void Draw(Board board, Model model, Matrix world, Matrix[] boneTransforms)
        {
            LightingEffect lightingEffect = board.LightingEffect;
            Camera camera = board.Camera;
            Texture2D texture = board.CurrentPictureSet.GetTexture(OptionMemory.MissionDesign);

            lightingEffect.GlowScale.SetValue(GlowScale);
            lightingEffect.ColorOverride.SetValue(ColorOverride);
            lightingEffect.TexCoordScale.SetValue(TexCoordScale);

            foreach (ModelMesh mesh in model.Meshes)
            {
                Matrix meshWorld = boneTransforms[mesh.ParentBone.Index] * orientation * world;
                Matrix worldView = meshWorld * camera.ViewMatrix;
                lightingEffect.World.SetValue(meshWorld);
                lightingEffect.WorldView.SetValue(worldView);
                lightingEffect.WorldViewProjection.SetValue(worldView * camera.ProjectionMatrix);

                foreach (ModelMeshPart part in mesh.MeshParts)
                {
                    // The content processor tags each part with its material's name.
                    switch (part.Tag as string)
                    {
                        case "Front":
                            lightingEffect.TexCoordTranslation.SetValue(TexCoordTranslationFront);
                            lightingEffect.DiffuseTexture.SetValue(texture);
                            lightingEffect.Effect.CurrentTechnique = lightingEffect.SingleTextureTechnique;
                            break;
                        case "Back":
                            lightingEffect.TexCoordTranslation.SetValue(TexCoordTranslationBack);
                            lightingEffect.DiffuseTexture.SetValue(texture);
                            lightingEffect.Effect.CurrentTechnique = lightingEffect.SingleTextureTechnique;
                            break;
                        default:
                            lightingEffect.DiffuseTexture.SetValue(null);
                            lightingEffect.Effect.CurrentTechnique = lightingEffect.NoTextureTechnique;
                            break;
                    }

                    lightingEffect.Effect.Begin();
                    DrawHelper.DrawMeshPart(mesh, part, lightingEffect.Effect);
                    lightingEffect.Effect.End();
                }
            }
        }
    }
}
