using System;
using System.IO;
using System.Text;
using Xamarin.Forms;

namespace Lines
{
	/// <summary>
	/// Builds an uncompressed 32-bit BMP in memory. The 54-byte header is written once, and pixels
	/// are then poked straight into the same buffer.
	/// </summary>
	internal class BmpMaker
	{
		private const int headerSize = 54;
		private readonly byte[] buffer;

		public BmpMaker(int width, int height)
		{
			Width = width;
			Height = height;
			// Example: a 10×20 bitmap has 200 pixels, so 800 bytes of pixel data and 854 bytes in
			// all. There is no row padding because 4-byte pixels always align rows.
			int pixelArraySize = Width * Height;
			int pixelDataSize = 4 * pixelArraySize;
			int buffferSize = headerSize + pixelDataSize;

			buffer = new byte[buffferSize];
			// The writer wraps the fixed-size buffer, so the header must fit in its 54 bytes.
			// Writing past that length would throw.
			using (var memoryStream = new MemoryStream(buffer))
			using (var w = new BinaryWriter(memoryStream, Encoding.UTF8))
			{
				// Writes a char array so that exactly the two ASCII bytes of the signature go out.
				w.Write(new[] { 'B', 'M' });	// FileType:			SIZE=2, OFFSET=0, ASCII character set
				w.Write(buffferSize);			// FileSize:			SIZE=4, OFFSET=2, Size of the file in bytes
				w.Write((short)0);				// Reserved:			SIZE=2, OFFSET=6
				w.Write((short)0);				// Reserved:			SIZE=2, OFFSET=8
				w.Write(headerSize);			// StartingAddress:		SIZE=4, OFFSET=10, Offset from beginning of file to the beginning of the bitmap data
				w.Write(40);					// InfoHeaderSize:		SIZE=4, OFFSET=14, Size of BMP info header, must be 40
				w.Write(Width);					// ImageWidth:			SIZE=4, OFFSET=18
				// A positive height means BMP rows are stored bottom-up, so row 0 here is
				// displayed as the bottom line.
				w.Write(Height);				// ImageHeight:			SIZE=4, OFFSET=22
				w.Write((short)1);				// Planes:				SIZE=2, OFFSET=26
				w.Write((short)32);				// BitsPerPixel:		SIZE=2, OFFSET=28
				w.Write(0);						// Compression:			SIZE=4, OFFSET=30
				w.Write(pixelDataSize);			// ImageSize:			SIZE=4, OFFSET=34
				w.Write(0);						// XpixelsPerMeter:		SIZE=4, OFFSET=38
				w.Write(0);						// YpixelsPerMeter:		SIZE=4, OFFSET=42
				w.Write(0);						// TotalColors:			SIZE=4, OFFSET=46
				w.Write(0);						// ImportantColors:		SIZE=4, OFFSET=50
			}
		}

		public int Width { get; private set; }

		public int Height { get; private set; }

		public void SetPixel(int row, int col, Xamarin.Forms.Color color)
		{
			SetPixel(row, col, (int)(255 * color.R), (int)(255 * color.G), (int)(255 * color.B), (int)(255 * color.A));
		}

		public void SetPixel(int row, int col, int r, int g, int b, int a = 255)
		{
			// Bytes go in B, G, R, A order, as 32-bit BMP expects. Row and column are not
			// range-checked, so an index outside the bitmap throws or lands in another pixel.
			int currentPosDataInBuffer = (row * Width + col) * 4 + headerSize;
			buffer[currentPosDataInBuffer] = (byte)b;
			buffer[currentPosDataInBuffer + 1] = (byte)g;
			buffer[currentPosDataInBuffer + 2] = (byte)r;
			buffer[currentPosDataInBuffer + 3] = (byte)a;
		}

		public ImageSource Generate()
		{
			// Every call to the factory returns a new stream over the bitmap, so the image can be
			// read again.
			return ImageSource.FromStream(() => new MemoryStream(buffer));
		}

		public ImageSource MakeVerticalGradient(Xamarin.Forms.Color topColor, Xamarin.Forms.Color buttomColor)
		{
			int height = Height;
			int width = Width;
			for (int i = 0; i < height; i++)
			{
				for (int j = 0; j < width; j++)
				{
					// Interpolates from the bottom colour at i = 0 toward the top colour. Because
					// i < height, the last row stops one step short of the top colour. Example:
					// with height 100, row 50 is halfway between the two colours.
					var r = (byte)Math.Abs((buttomColor.R * 255) - (buttomColor.R * 255 - topColor.R * 255) * i / height);
					var g = (byte)Math.Abs((buttomColor.G * 255) - (buttomColor.G * 255 - topColor.G * 255) * i / height);
					var b = (byte)Math.Abs((buttomColor.B * 255) - (buttomColor.B * 255 - topColor.B * 255) * i / height);
					SetPixel(i, j, r, g, b);
				}
			}
			return Generate();
		}
	}
}
