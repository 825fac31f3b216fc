/*
 * Menu entry that draws a texture instead of text, falling back to the base text drawing when no
 * texture is set. While drawn, the entry pulses in size with game time and fades out with the
 * screen transition.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Transformer
{
	/// <summary>
	/// Helper class represents a single entry in a MenuScreen. By default this
	/// just draws the entry text string, but it can be customized to display menu
	/// entries in different ways. This also provides an event that will be raised
	/// when the menu entry is selected.
	/// </summary>
	internal class ImageMenuEntry:MenuEntry
	{
		private Texture2D texture; // Texture for Image
		
		// Accessor Texture
		public Texture2D Texture
		{
			get {return texture;}
			set {
				texture=value;
				// Origin zero makes position the top-left corner, so scaling grows the image right
				// and down.
				textureOrigin = Vector2.Zero;
			}
		}

		private Vector2 textureOrigin = Vector2.Zero;

		/// <summary>
		/// Constructs a new menu entry with the specified image.
		/// <param name="texture"> Image to draw</param>
		/// </summary>
		public ImageMenuEntry(Texture2D texture): base ("ImageMenuEntry")
		{
			this.texture = texture;
		}

		/// <summary>
		/// Draw the Texture 
		/// Image Menu Entry
		/// </summary>
		public override void Draw(MenuScreen screen, Vector2 position, bool isSelected, GameTime gameTime)
        {
			if (this.texture == null)
			{
				base.Draw(screen,position,isSelected,gameTime);
				return;
			}
			
			// Wackeln
            double time = gameTime.TotalGameTime.TotalSeconds;
            // The sine keeps pulsate between 0 and 2. With selectionFade 1 the entry therefore
            // grows by up to 10%; with selectionFade 0 it does not pulse at all.
            float pulsate = (float)Math.Sin(time * 6) + 1;
            scale = (1 + pulsate * 0.05f * selectionFade) * scale;
       
			// Bild ist undurchsichtig,auf Original 255
            Color color = new Color(Vector4.One * (1 - screen.TransitionPosition));

 			// Every colour channel and alpha equal 1 minus TransitionPosition: 0 draws the image
 			// unchanged and 1 makes it fully transparent.
 			ScreenManager screenManager = screen.ScreenManager;
			SpriteBatch spriteBatch = screenManager.SpriteBatch;

			// draw on Position
            spriteBatch.Draw(this.Texture,
				position,
				null,
				color,
				0,
				this.textureOrigin, 
                scale,
                SpriteEffects.None,
                0);

        }
		
	}
}
