// Stands in for the PDF printing ActiveX component (ACPDFCREACTIVEX): a plain stand-in printer
// written from its caller here (GridSheetsControl.mnuPrint_Click). Each job is recorded in a
// spool folder: a copy of the file plus a .txt record of printer name and copies. The folder is
// %CHOPIN_PRINT_SPOOL% when set, otherwise <temp>/ChopinPrintSpool.
using System;
using System.IO;
using System.Text;

namespace ACPDFCREACTIVEX
{
	public class PDFCreactiveXClass
	{
		private string licensee;
		private string licenseKey;
		private string fileName;

		public void SetLicenseKey(string licensee, string licenseKey)
		{
			this.licensee = licensee;
			this.licenseKey = licenseKey;
		}

		public void Open(string fileName, string password)
		{
			// Throws when the file is missing; a file not starting with %PDF is refused.
			byte[] head = new byte[4];
			using (FileStream stream = File.OpenRead(fileName))
			{
				if (stream.Read(head, 0, 4) < 4 || Encoding.ASCII.GetString(head) != "%PDF")
				{
					throw new InvalidDataException(fileName + " is not a PDF file.");
				}
			}
			this.fileName = fileName;
		}

		public void Print(string printer, int copies)
		{
			string spool = Environment.GetEnvironmentVariable("CHOPIN_PRINT_SPOOL");
			if (String.IsNullOrEmpty(spool))
			{
				spool = Path.Combine(Path.GetTempPath(), "ChopinPrintSpool");
			}
			Directory.CreateDirectory(spool);
			string job = Path.Combine(spool, DateTime.Now.ToString("yyyyMMdd-HHmmss-fffffff-") + Path.GetFileName(fileName));
			File.Copy(fileName, job);
			File.WriteAllText(job + ".txt", "Printer: " + (printer == "" ? "(default)" : printer) + Environment.NewLine + "Copies: " + copies + Environment.NewLine + "File: " + fileName + Environment.NewLine);
		}
	}
}
