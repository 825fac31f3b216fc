/*
 * Draws one textured, semi-transparent rectangle that turns toward the camera on every update and
 * sits on the far side of the origin from it. Update picks one of four points on the X or Z axis
 * at distance positionZX, builds a world matrix with Matrix.CreateBillboard and copies the
 * camera's view and projection into the BasicEffect. Draw then renders that effect as a
 * two-triangle strip. Size and texture repetition are written into the vertex buffer once, in
 * LoadContent, so ZoomX, ZoomY and TexFaktor only take effect if they are set before content
 * loads. Until a camera is assigned, Update does nothing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Transformer
{
    public class Billboard : DrawableGameComponent
    {
        /// <summary>
        /// Upper bound kept by the Alpha setter; lower values, including negatives, pass through
        /// unchanged.
        /// </summary>
        private const float alphaMax = 0.6f;

        private BasicEffect effect;
        private VertexBuffer vertexBuffer;
        private VertexDeclaration vertexDeclaration;
        private Texture2D texture;

        private Vector3 position = Vector3.Zero;
        private Vector3 direction = new Vector3(0.0f, 0.0f, -1.0f);

        private string textureFilename = String.Empty;

        /// <summary>
        /// Half-extents of the quad before zoom: vertices run from -width to +width, so the default
        /// rectangle is 2560 by 1440 units.
        /// </summary>
        private float width = 1280;
        private float height = 720;
        private float lZoomX = 1280;
        private float lZoomY = 720;
        private float zoomX = 1;
        private float zoomY = 1;
        /// <summary>
        /// Number of texture repeats across the quad; because U is mirrored in Draw, a value of 2
        /// shows the image and its mirror image side by side.
        /// </summary>
        private int texFaktor = 1;

        /// <summary>
        /// Distance from the origin at which the quad is placed; the PositionZX setter keeps it
        /// non-negative.
        /// </summary>
        private float positionZX = 400;

        public Camera camera;

        private float alpha = 0.6f;
        private float sinPiOver4 = (float)Math.Sin(MathHelper.PiOver4);
        private float tanPiOver8 = (float)Math.Sqrt(2.0) - 1.0f;
        
        public Billboard(Game game, string sTextureFilename) : base(game) 
        {
            this.textureFilename = sTextureFilename;
        }

        public override void Initialize()
        {
            UpdateOrder = 1;

            base.Initialize();
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            Game.GraphicsDevice.Clear(Color.Coral);

            this.effect = new BasicEffect(this.Game.GraphicsDevice, null);
            this.effect.TextureEnabled = true;
            this.effect.Alpha = alpha;
            this.effect.VertexColorEnabled = false;
            this.effect.LightingEnabled = false;

            this.texture = this.Game.Content.Load<Texture2D>(textureFilename);
            this.effect.Texture = this.texture;

            this.CreateVertexData();
        }

        protected virtual void CreateVertexData()
        {
            this.vertexDeclaration = new VertexDeclaration(this.Game.GraphicsDevice, VertexPositionTexture.VertexElements);

            this.vertexBuffer = new VertexBuffer(this.Game.GraphicsDevice, typeof(VertexPositionTexture), 4, BufferUsage.None);

            // Example: width 1280 and zoomX 1.5 give lZoomX 1920, so the quad spans -1920 to 1920
            // on X.
            lZoomX = width * zoomX;
            lZoomY = height * zoomY;

            VertexPositionTexture[] lVertex = new VertexPositionTexture[4];
            // The vertex order forms a strip of two triangles; texture u runs from 0 at +X to
            // texFaktor at -X, and v from 0 at the top to texFaktor at the bottom.
            lVertex[0].Position = new Vector3(lZoomX, -1.0f * lZoomY, 0.0f);
            lVertex[0].TextureCoordinate = new Vector2(0.0f, texFaktor);
            lVertex[1].Position = new Vector3(lZoomX, lZoomY, 0.0f);
            lVertex[1].TextureCoordinate = new Vector2(0.0f, 0.0f);
            lVertex[2].Position = new Vector3(-1.0f * lZoomX, -1.0f * lZoomY, 0.0f);
            lVertex[2].TextureCoordinate = new Vector2(texFaktor, texFaktor);
            lVertex[3].Position = new Vector3(-1.0f * lZoomX, lZoomY, 0.0f);
            lVertex[3].TextureCoordinate = new Vector2(texFaktor, 0.0f);

            this.vertexBuffer.SetData(lVertex);
        }

        public override void Update(GameTime gameTime)
        {
            if (this.camera == null)
            {
                return;
            }

            Viewport oViewport = Game.GraphicsDevice.Viewport;

            // The camera's larger horizontal coordinate decides the point. A camera at (500, 0,
            // 100) has positive X and a smaller |Z|, so the quad goes to (-400, 0, 0) at the
            // default distance. When |X| equals |Z|, no branch matches and the previous position
            // is kept.
            if (camera.Position.X > 0.0f && Math.Abs(camera.Position.Z) < Math.Abs(camera.Position.X))
            {
                position = new Vector3(-1.0f * positionZX, 0.0f, 0.0f);
            }

            if (camera.Position.X < 0.0f && Math.Abs(camera.Position.Z) < Math.Abs(camera.Position.X))
            {
                position = new Vector3(positionZX, 0.0f, 0.0f);
            }

            if (camera.Position.Z >= 0.0f && Math.Abs(camera.Position.X) < Math.Abs(camera.Position.Z))
            {
                position = new Vector3(0.0f, 0.0f, -1.0f * positionZX);
            }

            if (camera.Position.Z < 0.0f && Math.Abs(camera.Position.X) < Math.Abs(camera.Position.Z))
            {
                position = new Vector3(0.0f, 0.0f, positionZX);
            }

            // CreateBillboard turns the quad about its position to face the camera and falls back
            // to direction when the two points coincide.
            Matrix matrix = Matrix.CreateBillboard(position, camera.Position, Vector3.Up, direction);

            this.effect.World = matrix;
            this.effect.View = camera.ViewMatrix;
            this.effect.Projection = camera.ProjectionMatrix;
            // Alpha is applied again on every update so that values set through the Alpha property
            // reach the effect.
            this.effect.Alpha = alpha;

            base.Update(gameTime);
        }

        public override void Draw(GameTime oGameTime)
        {
            this.Game.GraphicsDevice.VertexDeclaration = this.vertexDeclaration;

            this.Game.GraphicsDevice.Vertices[0].SetSource(this.vertexBuffer, 0, VertexPositionTexture.SizeInBytes);

            // These address modes are written to the device's first sampler and stay set for later
            // drawing that uses it.
            SamplerState samplerState = this.Game.GraphicsDevice.SamplerStates[0];
            samplerState.AddressU = TextureAddressMode.Mirror;
            samplerState.AddressV = TextureAddressMode.Wrap;

            this.effect.Begin();
            this.effect.CurrentTechnique.Passes[0].Begin();
            this.Game.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
            this.effect.CurrentTechnique.Passes[0].End();
            this.effect.End();
        }
        
        public Camera BillboardCamera
        {
            get { return this.camera; }
            set { this.camera = value; }
        }

        public BasicEffect Effect
        {
            get { return this.effect; }
            set { this.effect = value; }
        }

        public string Scalieren
        {
            // Joins the four zoom values with spaces, giving "1 1 1280 720" with the defaults.
            get { return zoomX.ToString() + " " + zoomY.ToString() + " " + lZoomX.ToString() + " " + lZoomY.ToString(); }
        }

        public float ZoomX
        {
            set { zoomX = value; }
        }

        public float ZoomY
        {
            set { zoomY = value; }
        }

        public int TexFaktor
        {
            set { texFaktor = value; }
        }

        public Vector3 Position 
        {
            get { return position; }
            set { position = value; }
        }

        public float Alpha
        {
            set
            {
                alpha = value;

                if (alpha > alphaMax)
                {
                    alpha = alphaMax;
                }
            }
        }

        public float PositionZX
        {
            set
            {
                // Negative input is mirrored, so -300 is stored as 300.
                positionZX = value;

                if (positionZX < 0.0f)
                {
                    positionZX *= -1.0f;
                }
            }
        }
    }
}
