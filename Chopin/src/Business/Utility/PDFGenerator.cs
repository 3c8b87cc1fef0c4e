using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Chopin.Business.Utility
{
	/// <summary>
	/// Writes a sheet as one PDF into the library folder: a PDF source is copied, image files
	/// become one page each, in the order given.
	/// </summary>
	public class PDFGenerator
	{
		private string _title;
		private string _artist;
		private string[] _files;
		private string _filePath;

		public PDFGenerator(string title, string artist, params string[] files)
		{
			_title = title;
			_artist = artist;
			_files = files;
		}

		public void Generate(bool removeSourceFiles)
		{
			_filePath = GetUniqueFilePath();
			if (Path.GetExtension(_files[0]).ToLower() == ".pdf")
			{
				File.Copy(_files[0], _filePath);
			}
			else
			{
				PdfDocument document = new PdfDocument();
				foreach (string file in _files)
				{
					// The page is read through System.Drawing and handed on as PNG, so every
					// format it reads (GIF, TIFF as well) becomes a page at its own resolution.
					MemoryStream stream = new MemoryStream();
					double width, height;
					// Read through a stream, so a path with backslashes maps under Mono too; an image
					// that states no resolution counts as 96 dpi.
					using (Stream source = File.OpenRead(file))
					using (Image image = Image.FromStream(source))
					{
						image.Save(stream, ImageFormat.Png);
						width = image.Width * 72 / (image.HorizontalResolution > 0 ? image.HorizontalResolution : 96);
						height = image.Height * 72 / (image.VerticalResolution > 0 ? image.VerticalResolution : 96);
					}
					PdfPage page = document.AddPage();
					page.Width = XUnit.FromPoint(width);
					page.Height = XUnit.FromPoint(height);
					using (XGraphics graphics = XGraphics.FromPdfPage(page))
					using (XImage image = XImage.FromStream(new MemoryStream(stream.ToArray())))
						graphics.DrawImage(image, 0, 0, width, height);
				}
				document.Save(_filePath);
			}

			if (removeSourceFiles)
				foreach (string file in _files)
					File.Delete(file);
		}

		/// <summary>
		/// "Artist - Title.pdf", with a number added while that name is taken; characters a file
		/// name cannot hold become '_'.
		/// </summary>
		private string GetUniqueFilePath()
		{
			string name = _artist + " - " + _title;
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			string filePath = Global.Settings.LibraryFolder + name + ".pdf";
			for (int i = 2; File.Exists(filePath); i++)
				filePath = Global.Settings.LibraryFolder + name + " (" + i + ").pdf";
			return filePath;
		}

		public string FilePath
		{
			get { return _filePath; }
		}
	}
}
