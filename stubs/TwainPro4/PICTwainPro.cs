// Stands in for the scanner control of PegasusImaging TwainPro4: a plain stand-in device written
// from the callers here (Business/Utility/TwainPro.cs). It lists one data source, keeps the
// capabilities set on it and scans one blank white A4 page at that resolution and pixel type.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace PegasusImaging.WinForms.TwainPro4
{
	public enum tagenumTransferMode { TWAINTwaintm_SHAREDFILE }

	public enum tagenumCapType { }

	public enum tagenumCapability { ICAP_XRESOLUTION, ICAP_YRESOLUTION, ICAP_PIXELTYPE }

	public static class UnlockPICTwainPro
	{
		private static int[] unlock;

		public static void PS_Unlock(int pw1, int pw2, int pw3, int pw4)
		{
			unlock = new int[] { pw1, pw2, pw3, pw4 };
		}
	}

	public class PICTwainPro
	{
		private Dictionary<tagenumCapability, float> caps = new Dictionary<tagenumCapability, float>();

		public string SN { get; set; }
		public tagenumTransferMode TransferMode { get; set; }
		public int hParentWnd { get; set; }
		public string Manufacturer { get; set; }
		public string ProductName { get; set; }
		public string ProductFamily { get; set; }
		public string VersionInfo { get; set; }
		public bool ShowUI { get; set; }
		public int DataSource { get; private set; }
		public tagenumCapability Capability { get; set; }
		public tagenumCapType CapTypeOut { get; set; }
		public float CapValueOut { get; set; }
		public Image Picture { get; private set; }

		public bool CapSupported
		{
			get { return true; }
		}

		public int DataSourceCount
		{
			get { return 1; }
		}

		public string DataSourceList_Get(int index)
		{
			return "Chopin Stand-in Scanner";
		}

		public void SetDataSource(int index)
		{
			DataSource = index;
		}

		public void SetCapOut()
		{
			caps[Capability] = CapValueOut;
		}

		public void OpenDSM() { }

		public void OpenSession() { }

		public void CloseSession() { }

		public void StartSession()
		{
			float x, y, type;
			if (!caps.TryGetValue(tagenumCapability.ICAP_XRESOLUTION, out x)) x = 200;
			if (!caps.TryGetValue(tagenumCapability.ICAP_YRESOLUTION, out y)) y = x;
			if (!caps.TryGetValue(tagenumCapability.ICAP_PIXELTYPE, out type)) type = 2;
			PixelFormat format = type == 0 ? PixelFormat.Format1bppIndexed : type == 1 ? PixelFormat.Format8bppIndexed : PixelFormat.Format24bppRgb;
			// A4 is 210 x 297 mm.
			Bitmap page = new Bitmap((int)(x * 210 / 25.4f), (int)(y * 297 / 25.4f), format);
			page.SetResolution(x, y);
			if (format == PixelFormat.Format24bppRgb)
			{
				using (Graphics g = Graphics.FromImage(page))
				{
					g.Clear(Color.White);
				}
			}
			else
			{
				// Indexed pages get a gray ramp palette (black and white for 1bpp) and every pixel
				// set to its last, white, entry.
				ColorPalette palette = page.Palette;
				for (int i = 0; i < palette.Entries.Length; i++)
				{
					int v = i * 255 / (palette.Entries.Length - 1);
					palette.Entries[i] = Color.FromArgb(v, v, v);
				}
				page.Palette = palette;
				BitmapData data = page.LockBits(new Rectangle(0, 0, page.Width, page.Height), ImageLockMode.WriteOnly, format);
				byte[] white = new byte[data.Stride * page.Height];
				for (int i = 0; i < white.Length; i++)
				{
					white[i] = 0xFF;
				}
				Marshal.Copy(white, 0, data.Scan0, white.Length);
				page.UnlockBits(data);
			}
			Picture = page;
		}
	}
}
