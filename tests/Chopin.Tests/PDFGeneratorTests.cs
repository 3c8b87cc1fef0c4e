/*
 * Tests PDFGenerator in two ways. It copies an existing PDF into the same folder as "Artist -
 * Title.pdf" and gives a second copy a different name while the first exists. It also builds one
 * PDF from image files with one page per image. Each test writes its inputs into the scope's
 * folder, so the files it checks sit beside its sources.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Chopin.Business.Utility;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Chopin.Tests
{
	[Collection("Global")]
	public class PDFGeneratorTests
	{
		[Fact]
		public void APdf_IsCopiedUnderAUniqueName_AndTheSourceRemovedWhenAsked()
		{
			using (GlobalScope scope = new GlobalScope())
			{
				string source = scope.Folder + "source.pdf";
				PdfDocument document = new PdfDocument();
				document.AddPage();
				document.Save(source);

				// Generate(false) keeps the source, so it can be compared byte for byte with the
				// copy and reused by the second generator.
				PDFGenerator first = new PDFGenerator("Nocturne", "Chopin", source);
				first.Generate(false);
				Assert.Equal(scope.Folder + "Chopin - Nocturne.pdf", first.FilePath);
				Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(first.FilePath));

				PDFGenerator second = new PDFGenerator("Nocturne", "Chopin", source);
				// The first copy still occupies "Chopin - Nocturne.pdf", so the same title and
				// artist must yield another path; passing true deletes the source after copying.
				second.Generate(true);
				Assert.NotEqual(first.FilePath, second.FilePath);
				Assert.True(File.Exists(second.FilePath));
				Assert.False(File.Exists(source));
			}
		}

		[Fact]
		public void Images_BecomeOnePageEach_InOrder()
		{
			using (GlobalScope scope = new GlobalScope())
			{
				string tall = scope.Folder + "page1.png";
				string wide = scope.Folder + "page2.gif";
				// The first image is 100 by 200 pixels (tall) and the second 300 by 100 (wide), so
				// each page's orientation shows both the page order and that a page follows its
				// image's shape.
				new Bitmap(100, 200).Save(tall, ImageFormat.Png);
				new Bitmap(300, 100).Save(wide, ImageFormat.Gif);

				PDFGenerator pdf = new PDFGenerator("Ballade", "Chopin", tall, wide);
				pdf.Generate(false);
				PdfDocument document = PdfReader.Open(pdf.FilePath, PdfDocumentOpenMode.Import);
				Assert.Equal(2, document.PageCount);
				Assert.True(document.Pages[0].Height.Point > document.Pages[0].Width.Point);
				Assert.True(document.Pages[1].Width.Point > document.Pages[1].Height.Point);
				Assert.True(File.Exists(tall));
			}
		}
	}
}
