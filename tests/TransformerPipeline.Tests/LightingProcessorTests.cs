/*
 * Builds Models/Chip.obj through the MonoGame pipeline with the game's LightingProcessor and
 * checks the model that comes out. Its mesh parts must be tagged Back and Front, each tag must
 * equal the name of its part's material, and the vertices of every part must carry a tangent.
 * Build output goes to a new temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;
using Microsoft.Xna.Framework.Graphics;
using MonoGame.Framework.Content.Pipeline.Builder;
using Transformer.Pipeline;
using Xunit;

namespace Transformer.Pipeline.Tests
{
    public class LightingProcessorTests
    {
        [Fact]
        public void ChipModelPartsAreTaggedWithTheirMaterialAndHaveTangents()
        {
            string folder = Path.Combine(Path.GetTempPath(), "transformer-pipeline-tests", Guid.NewGuid().ToString());
            PipelineManager manager = new PipelineManager(AppContext.BaseDirectory, Path.Combine(folder, "bin"), Path.Combine(folder, "obj"));
            // Registering the processor's assembly lets the manager find LightingProcessor by its
            // name.
            manager.AddAssembly(typeof(LightingProcessor).Assembly.Location);

            ModelContent model = (ModelContent)manager.ProcessContent(new PipelineBuildEvent
            {
                SourceFile = Path.Combine(AppContext.BaseDirectory, "Models", "Chip.obj"),
                Importer = "OpenAssetImporter",
                Processor = "LightingProcessor",
            });

            ModelMeshPartContent[] parts = model.Meshes.SelectMany(mesh => mesh.MeshParts).ToArray();
            // The tags are sorted so that the check does not depend on the order of the parts.
            Assert.Equal(new[] { "Back", "Front" }, parts.Select(part => (string)part.Tag).OrderBy(tag => tag));
            Assert.All(parts, part => Assert.Equal(part.Material.Name, part.Tag));
            Assert.All(parts, part => Assert.Contains(part.VertexBuffer.VertexDeclaration.VertexElements,
                                                      element => element.VertexElementUsage == VertexElementUsage.Tangent));
        }
    }
}
