/*
 * Builds the list of picture asset names and wraps a chosen one in a PictureSet.
 */
namespace Transformer
{
	using System.Collections.Generic;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Content;
	using Microsoft.Xna.Framework.Graphics;

	internal static class PictureDatabase
	{
		private const int PictureCount = 11;
		private static List<string> textureNames = new List<string>();
		
		/// <summary>
		/// Each call appends another eleven names, so it should run only once.
		/// </summary>
		public static void Initialize()
		{
			for (int i = 1; i <= PictureCount; i++)
			{
				textureNames.Add("Pictures/" + i.ToString());
			}
		}
		
		/// <summary>
		/// The number is 1-based for the name list but is also used as the slot: 3 puts
		/// "Pictures/3" in slot 3, and every other slot stays null.
		/// </summary>
		public static PictureSet GetNextPictureSet(int numTexture)
		{
			string[] names = new string[PictureCount + 1];
			names[numTexture] = textureNames[numTexture-1];
			return new PictureSet(names);
		}

		public static int Count
		{
			get {return textureNames.Count;}
		}
	}
}
