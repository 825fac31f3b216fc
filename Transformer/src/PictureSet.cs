/*
 * Holds a fixed-size array of texture names and loads each non-null one through its own content
 * manager, which Unload releases. Slots without a name keep a null texture, and Count still
 * includes them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace Transformer
{
	internal class PictureSet
	{
		private string[] names;
		private Texture2D[] textures;
		private ContentManager content;

		public PictureSet(string[] names)
		{
			this.names = names;
			textures = new Texture2D[names.Length];
			content = new ContentManager(Transformer.Instance.Services);
			content.RootDirectory = Transformer.Instance.Content.RootDirectory;
		}

		/// <summary>
		/// Must run before GetTexture, or every slot returns null.
		/// </summary>
		public void Load()
		{
			for (int i = 0; i < names.Length; i++)
			{
				if (names[i] != null)
				{
					textures[i] = Load(names[i]);
				}
			}
		}
		
		private Texture2D Load(string name)
		{
			return content.Load<Texture2D>(name);
		}

		public void Unload()
		{
			content.Unload();
		}

		public Texture2D GetTexture(int index)
		{
				return textures[index];
		}

		public int Count
		{
			get
			{ return names.Length;}
		}

	}
}
