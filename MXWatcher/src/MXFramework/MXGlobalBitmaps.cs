/*
 * Loads two bitmaps once, as shared static fields, when the type initializes.
 */
using System.Drawing;
using System.IO;

namespace MXFramework
{
	/// <summary>
	/// Summary description for MXGlobalBitmaps.
	/// </summary>
	public class MXGlobalBitmaps
	{
		public MXGlobalBitmaps()
		{
		}

		/// <summary>
		/// Both paths use the working directory at initialization; a missing file makes the type
		/// fail to initialize.
		/// </summary>
		public static Bitmap TaskbarNotifierSkinBitmap = new Bitmap(Path.Combine(Directory.GetCurrentDirectory(), "NewSkin.bmp"));
		public static Bitmap TaskbarNotifierCloseBitmap = new Bitmap(Path.Combine(Directory.GetCurrentDirectory(), "close.bmp"));
	}
}
