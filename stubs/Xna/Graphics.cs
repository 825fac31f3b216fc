/*
 * Stand-in for the XNA Framework 3.1 graphics types. Drawing draws nothing, except that
 * SpriteBatch.DrawString is the screen: after each frame whose strings differ from the last
 * printed frame, that frame's strings are printed one a line (a string equal to the one just
 * before it, its shadow, once), followed by a line "--".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteEffects { None }
    public enum Blend { SourceAlpha, InverseSourceAlpha }
    public enum TextureAddressMode { Wrap, Mirror }
    public enum PrimitiveType { TriangleList, TriangleStrip }
    public enum BufferUsage { None }

    /// <summary>The strings drawn in the current frame, printed when the frame is presented.</summary>
    internal static class Screen
    {
        private static List<string> frame = new List<string>();
        private static List<string> printed = new List<string>();

        public static void Write(string text)
        {
            if (text != null && (frame.Count == 0 || frame[frame.Count - 1] != text))
                frame.Add(text);
        }

        public static void Present()
        {
            if (!frame.SequenceEqual(printed))
            {
                foreach (string text in frame)
                    Console.WriteLine(text);
                Console.WriteLine("--");
                printed = frame;
            }
            frame = new List<string>();
        }

        public static void Clear()
        {
            frame = new List<string>();
            printed = new List<string>();
        }
    }

    public struct Viewport
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public class RenderState
    {
        public bool AlphaBlendEnable { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
        public Blend AlphaSourceBlend { get; set; }
        public Blend AlphaDestinationBlend { get; set; }
        public bool DepthBufferEnable { get; set; }
        public bool DepthBufferWriteEnable { get; set; }
        public bool FogEnable { get; set; }
    }

    public class SamplerState
    {
        public TextureAddressMode AddressU { get; set; }
        public TextureAddressMode AddressV { get; set; }
    }

    public class VertexStream
    {
        public void SetSource(VertexBuffer vertexBuffer, int offsetInBytes, int vertexStride) { }
    }

    public class GraphicsDevice
    {
        /// <summary>
        /// Only index 0 exists in both arrays here, so any other sampler or stream index throws
        /// IndexOutOfRangeException. XNA gives one entry for each sampler and each vertex stream of
        /// the device.
        /// </summary>
        private readonly SamplerState[] samplerStates = { new SamplerState() };
        private readonly VertexStream[] vertices = { new VertexStream() };

        internal GraphicsDevice(int width, int height)
        {
            Viewport = new Viewport { Width = width, Height = height };
            RenderState = new RenderState();
        }

        public Viewport Viewport { get; set; }
        public RenderState RenderState { get; private set; }
        public SamplerState[] SamplerStates { get { return samplerStates; } }
        public VertexStream[] Vertices { get { return vertices; } }
        public VertexDeclaration VertexDeclaration { get; set; }
        public IndexBuffer Indices { get; set; }

        public void Clear(Color color) { }
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount) { }
        public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex,
                                          int numVertices, int startIndex, int primitiveCount) { }
    }

    public class Texture { }

    public class Texture2D : Texture
    {
        internal Texture2D(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    /// <summary>A font whose letters are all 16 by 32 pixels.</summary>
    public class SpriteFont
    {
        public int LineSpacing { get { return 32; } }

        public Vector2 MeasureString(string text)
        {
            string[] lines = text.Split('\n');
            return new Vector2(lines.Max(line => line.Length) * 16, lines.Length * LineSpacing);
        }
    }

    public class SpriteBatch
    {
        public SpriteBatch(GraphicsDevice graphicsDevice) { GraphicsDevice = graphicsDevice; }

        public GraphicsDevice GraphicsDevice { get; private set; }

        public void Begin() { }
        /// <summary>
        /// Begin and End keep no state here, so End without Begin passes, where XNA throws
        /// InvalidOperationException.
        /// </summary>
        public void End() { }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color) { }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation,
                         Vector2 origin, float scale, SpriteEffects effects, float layerDepth) { }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation,
                         Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth) { }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation,
                               Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            // A null font is accepted and a null text is dropped by Screen.Write, where XNA throws
            // ArgumentNullException for either.
            Screen.Write(text);
        }
    }

    public struct VertexElement { }

    public struct VertexPositionTexture
    {
        public const int SizeInBytes = 20;
        /// <summary>
        /// These are two blank elements here, while XNA's describe the position and
        /// texture-coordinate formats and offsets.
        /// </summary>
        public static readonly VertexElement[] VertexElements = new VertexElement[2];

        public Vector3 Position;
        public Vector2 TextureCoordinate;
    }

    public class VertexDeclaration
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements) { }
    }

    public class VertexBuffer
    {
        public VertexBuffer(GraphicsDevice graphicsDevice, Type vertexType, int elementCount, BufferUsage usage) { }

        public void SetData<T>(T[] data) where T : struct { }
    }

    public class IndexBuffer { }

    public class ModelBone
    {
        public int Index { get; internal set; }
    }

    public class ModelMeshPart
    {
        public object Tag { get; set; }
        public VertexDeclaration VertexDeclaration { get; internal set; }
        public int StreamOffset { get; internal set; }
        public int VertexStride { get; internal set; }
        public int BaseVertex { get; internal set; }
        public int NumVertices { get; internal set; }
        public int StartIndex { get; internal set; }
        public int PrimitiveCount { get; internal set; }
    }

    public class ModelMesh
    {
        internal ModelMesh() { MeshParts = new List<ModelMeshPart>(); }

        public ModelBone ParentBone { get; internal set; }
        public BoundingSphere BoundingSphere { get; internal set; }
        public List<ModelMeshPart> MeshParts { get; private set; }
        public VertexBuffer VertexBuffer { get; internal set; }
        public IndexBuffer IndexBuffer { get; internal set; }
    }

    /// <summary>A blank model: one bone at the origin and one mesh of radius one, with no parts.</summary>
    public class Model
    {
        internal Model()
        {
            ModelBone bone = new ModelBone();
            Bones = new List<ModelBone> { bone };
            Meshes = new List<ModelMesh> { new ModelMesh { ParentBone = bone, BoundingSphere = new BoundingSphere(Vector3.Zero, 1) } };
        }

        public List<ModelBone> Bones { get; private set; }
        public List<ModelMesh> Meshes { get; private set; }

        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            // Each bone gets the identity here, where XNA combines each bone's transform with its
            // parents'. An array shorter than Bones throws IndexOutOfRangeException.
            for (int i = 0; i < Bones.Count; i++)
                destinationBoneTransforms[i] = Matrix.Identity;
        }
    }

    public class EffectPass
    {
        public void Begin() { }
        public void End() { }
    }

    public class EffectTechnique
    {
        internal EffectTechnique() { Passes = new List<EffectPass> { new EffectPass() }; }

        public List<EffectPass> Passes { get; private set; }
    }

    public class EffectParameter
    {
        public void SetValue(float value) { }
        public void SetValue(Vector2 value) { }
        public void SetValue(Vector3 value) { }
        public void SetValue(Matrix value) { }
        public void SetValue(Texture value) { }
    }

    /// <summary>Any name gives a parameter or a technique, the same one each time.</summary>
    public class NamedCollection<T> where T : class
    {
        private readonly Dictionary<string, T> items = new Dictionary<string, T>();
        private readonly Func<T> create;

        internal NamedCollection(Func<T> create) { this.create = create; }

        public T this[string name]
        {
            get
            {
                T item;
                // An unknown name creates and keeps a new entry in this stub. XNA's parameter and
                // technique indexers return null for a name the effect does not define.
                if (!items.TryGetValue(name, out item))
                    items[name] = item = create();
                return item;
            }
        }
    }

    public class Effect
    {
        internal Effect(GraphicsDevice graphicsDevice)
        {
            GraphicsDevice = graphicsDevice;
            Parameters = new NamedCollection<EffectParameter>(() => new EffectParameter());
            Techniques = new NamedCollection<EffectTechnique>(() => new EffectTechnique());
            // Here the current technique is a fresh one that is not in Techniques, where XNA
            // starts on the effect's first technique.
            CurrentTechnique = new EffectTechnique();
        }

        public GraphicsDevice GraphicsDevice { get; private set; }
        public NamedCollection<EffectParameter> Parameters { get; private set; }
        public NamedCollection<EffectTechnique> Techniques { get; private set; }
        public EffectTechnique CurrentTechnique { get; set; }

        public void Begin() { }
        public void End() { }
    }

    public class EffectPool { }

    public class BasicEffect : Effect
    {
        public BasicEffect(GraphicsDevice device, EffectPool effectPool) : base(device) { }

        public bool TextureEnabled { get; set; }
        public bool VertexColorEnabled { get; set; }
        public bool LightingEnabled { get; set; }
        public float Alpha { get; set; }
        public Texture2D Texture { get; set; }
        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
    }
}
