/*
 * Reads the pixel size of BMP and JPEG files from their header bytes without decoding the image.
 * GetSize picks a reader by lowercased extension. Other extensions and failed BMP reads give (-1,
 * -1), and a JPEG without the matched marker gives an empty size.
 */
using System.Drawing;
using System.IO;

namespace TorvoMex {
	////////////////////////////////////////////////////////////////////////////////

	class ImageHeader {
		////////////////////////////////////////////////////////////////////////

		public static Size GetSize(string path) {
			string ext = Path.GetExtension(path).ToLower();
			Size ret = new Size(-1, -1);
			switch(ext) {
				case ".bmp":
					ret = SizeBMP(path);
					break;
				case ".jpg":
				case ".jpeg":
					ret = SizeJPG(path);
					break;
			}
			return ret;
		}//GetSize

		////////////////////////////////////////////////////////////////////////

		private static Size SizeBMP(string path) {
			Size ret = new Size();
			try {
				FileStream fs = new FileStream(
					path,
					FileMode.Open,
					FileAccess.Read,
					FileShare.Read
				);
				using BinaryReader br = new BinaryReader(fs);
				// The BMP width and height sit at offset 18 as consecutive little-endian 32-bit
				// integers.
				br.ReadBytes(18);
				ret.Width = br.ReadInt32();
				ret.Height = br.ReadInt32();
			} catch {
				ret.Width = -1;
				ret.Height = -1;
				return ret;
			}
			return ret;
		}//SizeBMP

		////////////////////////////////////////////////////////////////////////

		private static Size SizeJPG(string path) {
			// Unlike SizeBMP, errors opening or reading the file reach the caller.
			FileStream fs = new FileStream(
				path,
				FileMode.Open,
				FileAccess.Read,
				FileShare.Read
			);
			using BinaryReader br = new BinaryReader(fs);
			// Matches the SOF0 marker FF C0 followed by a segment length of 17 and a precision of
			// 8.
			byte[] sof0 = { 0xFF, 0xC0, 0x00, 0x11, 0x08 };
			byte data = 0;
			int i = 0;
			while(br.BaseStream.Position < br.BaseStream.Length) {
				data = br.ReadByte();
				if(data.Equals(sof0[i])) {
					i++;
				} else {
					i = 0;
				}
				if (i == 5) {
					byte[] dim = new byte[2];
					// JPEG stores height before width, big-endian. The byte swap makes bytes 01 E0
					// read as 480.
					dim[1] = br.ReadByte();
					dim[0] = br.ReadByte();
					int height = System.BitConverter.ToInt16(dim, 0);
					dim[1] = br.ReadByte();
					dim[0] = br.ReadByte();
					int width = System.BitConverter.ToInt16(dim, 0);
					return new Size(width, height);
				}
			}
			// A file with no match returns 0 × 0, not -1.
			return new Size();
		}//SizeJPG

		////////////////////////////////////////////////////////////////////////
	}//ImageHeader

	////////////////////////////////////////////////////////////////////////////

}//TorvoMex
