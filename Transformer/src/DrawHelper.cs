/*
 * Holds the shared 3D drawing steps. SetState puts the game's graphics device into standard alpha
 * blending with depth testing and depth writes. DrawMeshPart issues one indexed triangle-list draw
 * of a mesh part for every pass of the effect's current technique, which callers set, together
 * with Effect.Begin and End, as CompletedScreen.Draw does.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Transformer
{
    static class DrawHelper
    {
        public static void SetState()
        {
            RenderState renderState = Transformer.Instance.GraphicsDevice.RenderState;
            renderState.AlphaBlendEnable = true;
            // The result is source times alpha plus destination times one minus alpha, so at alpha
            // 0.25 three quarters of what was drawn before shows through.
            renderState.SourceBlend = Blend.SourceAlpha;
            renderState.DestinationBlend = Blend.InverseSourceAlpha;
            // Separate blend for alpha.
            renderState.AlphaSourceBlend = Blend.SourceAlpha;
            renderState.AlphaDestinationBlend = Blend.InverseSourceAlpha;

            // Enable the depth buffer.
            renderState.DepthBufferEnable = true;
            renderState.DepthBufferWriteEnable = true;
        }
        public static void DrawMeshPart(ModelMesh mesh, ModelMeshPart part, Effect effect)
        {
            GraphicsDevice device = Transformer.Instance.GraphicsDevice;

            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();

                // Set up the vertex declaration and buffers.
                device.VertexDeclaration = part.VertexDeclaration;
                // Parts share the mesh's buffers, so the part's offset, stride, base vertex and
                // start index select its own range.
                device.Vertices[0].SetSource(mesh.VertexBuffer, part.StreamOffset, part.VertexStride);
                device.Indices = mesh.IndexBuffer;

                // Draw the mesh.
                device.DrawIndexedPrimitives(PrimitiveType.TriangleList, part.BaseVertex, 0,
                                             part.NumVertices, part.StartIndex, part.PrimitiveCount);

                pass.End();
            }
        }
    }
}
