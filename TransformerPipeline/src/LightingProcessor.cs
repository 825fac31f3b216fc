/*
 * Prepares models for lighting by computing tangent data for every mesh in the node tree, then
 * running standard model processing and storing each mesh part's material name in its Tag.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;


namespace Transformer.Pipeline
{

    [ContentProcessor]
    public class LightingProcessor : ModelProcessor
    {
        public override ModelContent Process(NodeContent input, ContentProcessorContext context)
        {
            // Tangents must be generated before base.Process, which builds the vertex data that
            // ends up in the model.
            CalculateTangentFrames(input, context);

            ModelContent model = base.Process(input, context);

            foreach (ModelMeshContent mesh in model.Meshes)
            {
                foreach (ModelMeshPartContent meshPart in mesh.MeshParts)
                {
                    meshPart.Tag = meshPart.Material.Name;// Add material name to the Tag of the model
                }
            }


            return model;
        }

        private void CalculateTangentFrames(NodeContent input, ContentProcessorContext context)
        {
            if (input is MeshContent)
            {
                MeshContent mesh = input as MeshContent;

                // Tangents are derived from texture coordinate channel 0; passing null as the
                // binormal name means no binormal channel is created.
                MeshHelper.CalculateTangentFrames(mesh,
                                                  VertexChannelNames.TextureCoordinate(0),
                                                  VertexChannelNames.Tangent(0),
                                                  null);

            }

            // Recursing into every child ensures nested meshes also receive tangents.
            foreach (NodeContent node in input.Children)
            {
                CalculateTangentFrames(node, context);
            }
        }
    }
}
