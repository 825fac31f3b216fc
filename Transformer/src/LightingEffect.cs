/*
 * The lighting effect the chips are drawn with. LoadContent loads it from the content and looks up
 * its parameters and its two techniques, one for textured parts and one for untextured ones.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Transformer
{
    class LightingEffect
    {
        public Effect Effect { get; private set; }

        public EffectParameter World { get; private set; }
        public EffectParameter WorldView { get; private set; }
        public EffectParameter WorldViewProjection { get; private set; }
        public EffectParameter LightPos { get; private set; }
        public EffectParameter CameraPos { get; private set; }
        public EffectParameter GlowScale { get; private set; }
        public EffectParameter ColorOverride { get; private set; }
        public EffectParameter TexCoordScale { get; private set; }
        public EffectParameter TexCoordTranslation { get; private set; }
        public EffectParameter DiffuseTexture { get; private set; }

        public EffectTechnique SingleTextureTechnique { get; private set; }
        public EffectTechnique NoTextureTechnique { get; private set; }

        public void LoadContent()
        {
            // Each of these starts null and is filled by LoadContent with the handle for the
            // parameter whose name is written in the string beside it, so it must not be used
            // before LoadContent runs.
            Effect = Transformer.Instance.Content.Load<Effect>("Effects/Lighting");

            // The lookups go by the names used inside the effect file, so renaming a parameter
            // there means changing the matching string here.
            World = Effect.Parameters["World"];
            WorldView = Effect.Parameters["WorldView"];
            WorldViewProjection = Effect.Parameters["WorldViewProjection"];
            LightPos = Effect.Parameters["LightPos"];
            CameraPos = Effect.Parameters["CameraPos"];
            GlowScale = Effect.Parameters["GlowScale"];
            ColorOverride = Effect.Parameters["ColorOverride"];
            TexCoordScale = Effect.Parameters["TexCoordScale"];
            TexCoordTranslation = Effect.Parameters["TexCoordTranslation"];
            DiffuseTexture = Effect.Parameters["DiffuseTexture"];

            // Both techniques belong to the same Effect, so the parameter handles above apply to
            // whichever technique is current; switching technique does not require setting the
            // values again.
            SingleTextureTechnique = Effect.Techniques["SingleTexture"];
            NoTextureTechnique = Effect.Techniques["NoTexture"];
        }
    }
}
