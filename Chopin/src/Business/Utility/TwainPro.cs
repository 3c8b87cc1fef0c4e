/*
 * Wraps a PICTwainPro scanner component: callers pick a data source, set capabilities, then Scan,
 * read Image or Save it, and close the session.
 */
using System.Drawing;
using System.Windows.Forms;
using PegasusImaging.WinForms.TwainPro4;

namespace Chopin.Business.Utility
{
	public class TwainPro
	{
		private const tagenumCapType DefaultCapType = 0;

		private PICTwainPro twain;

		public TwainPro()
		{
			UnlockPICTwainPro.PS_Unlock(0, 0, 0, 0);

			twain = new PICTwainPro();
			twain.SN = "YOUR-TWAINPRO-SERIAL-NUMBER";
			// Sets the component's shared-file transfer mode for images.
			twain.TransferMode = tagenumTransferMode.TWAINTwaintm_SHAREDFILE;
		}

		public void CloseSession()
		{
			twain.CloseSession();
		}

		public void Save(string fileName)
		{
			twain.Picture.Save(fileName);
		}

		public PICTwainPro Twain
		{
			get { return twain; }
		}

		public void Scan()
		{
			twain.StartSession();
		}

		public Image Image
		{
			get { return twain.Picture; }
		}

		public Form Parent
		{
			set { twain.hParentWnd = value.Handle.ToInt32(); }
		}

		public string Manufacturer
		{
			set { twain.Manufacturer = value; }
		}

		public string ProductName
		{
			set { twain.ProductName = value; }
		}

		public string ProductFamily
		{
			set { twain.ProductFamily = value; }
		}

		public string VersionInfo
		{
			set { twain.VersionInfo = value; }
		}

		public bool ShowUI
		{
			set { twain.ShowUI = value; }
		}

		public string[] DataSources
		{
			get
			{
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				// The data source manager is opened only for the listing and closed again, so this
				// getter leaves no session open.
				twain.OpenDSM();

				for (int i = 0; i < twain.DataSourceCount; i++)
				{
					list.Add(twain.DataSourceList_Get(i));
				}

				twain.CloseSession();
			
				return (string[])list.ToArray(typeof(string));
			}
		}

		public int SelectedDataSourceIndex
		{
			set
			{
				// Selecting a source follows the same open, set, close round trip.
				twain.OpenDSM();
				twain.SetDataSource(value);
				twain.CloseSession();
			}
		}

		/// <summary>
		/// Unlike DataSources, the capability setters open nothing themselves and act on whatever
		/// session the component has.
		/// </summary>
		public int Resolution
		{
			set
			{
				// Capability picks which setting CapSupported and the CapValueOut fields refer to,
				// so it must be set first; horizontal and vertical resolution are each written
				// only if the source supports them.
				twain.Capability = tagenumCapability.ICAP_XRESOLUTION;
				if (twain.CapSupported)
				{
					twain.CapTypeOut = DefaultCapType;
					twain.CapValueOut = value;
					twain.SetCapOut();
				}

				twain.Capability = tagenumCapability.ICAP_YRESOLUTION;
				if (twain.CapSupported)
				{
					twain.CapTypeOut = DefaultCapType;
					twain.CapValueOut = value;
					twain.SetCapOut();
				}
			}
		}

		public PixelType PixelType
		{
			set
			{
				twain.Capability = tagenumCapability.ICAP_PIXELTYPE;
				if (twain.CapSupported)
				{
					twain.CapTypeOut = DefaultCapType;
					// The enum value is narrowed to a byte before it is written.
					twain.CapValueOut = (byte)value;
					twain.SetCapOut();
				}
			}
		}

		public void OpenSession()
		{
			twain.OpenSession();
		}
	}
}
