/*
 * Stand-in for the XNA Framework 3.1 content manager. It reads no file: Load gives a blank asset of
 * the type asked, a 256 by 256 texture, a model with one bone and one mesh, a font, or an effect
 * with a parameter and a technique for any name.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        private readonly IServiceProvider serviceProvider;

        public ContentManager(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            object asset;
            if (typeof(T) == typeof(Texture2D))
                asset = new Texture2D(256, 256);
            else if (typeof(T) == typeof(Model))
                asset = new Model();
            else if (typeof(T) == typeof(SpriteFont))
                asset = new SpriteFont();
            else if (typeof(T) == typeof(Effect))
                asset = new Effect(((GraphicsDeviceManager)serviceProvider.GetService(typeof(GraphicsDeviceManager))).GraphicsDevice);
            else
                throw new NotSupportedException("No blank asset of type " + typeof(T).Name + " for " + assetName);
            return (T)asset;
        }

        public void Unload() { }
    }
}
