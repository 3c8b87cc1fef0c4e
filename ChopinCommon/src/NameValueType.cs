using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Chopin.Common
{
	/// <summary>
	/// A byte identifier paired with its display name.
	/// </summary>
	public class NameValueType
	{
		protected byte _id;
		protected string _name;
		public NameValueType(byte id, string name)
		{
			_id = id;
			_name = name;
		}

		/// <summary>
		/// Returns the name of the sheet's type given its ID, by looking into the assembly's resources.
		/// </summary>
		public static NameValueType GetNameValueType(byte id, string type)
		{
			Assembly execAssem = Assembly.GetExecutingAssembly();
			// The resource name is built from the type argument, so a resource file named after
			// each type must be embedded in this assembly for the stream to exist.
			Stream s = execAssem.GetManifestResourceStream("Chopin.Common."+type+".resources");
			// Disposing the resource set closes the stream as well.
			using (ResourceSet rs = new ResourceSet(s))
				// Resource keys are the ID as a decimal string, so a missing key yields a null name
				// rather than an error.
				return new NameValueType(id, rs.GetString(id.ToString()));
		}

		/// <summary>
		/// Returns all types.
		/// </summary>
		public static ArrayList GetNameValueTypes(string type)
		{
			ArrayList al = new ArrayList();
			Assembly execAssem = Assembly.GetExecutingAssembly();
			Stream s = execAssem.GetManifestResourceStream("Chopin.Common."+type+".resources");
			using (ResourceSet rs = new ResourceSet(s))
				foreach(DictionaryEntry de in rs)
				{
					// Every key must parse as a byte; a key outside 0 to 255 makes Convert.ToByte
					// throw.
					al.Add(new NameValueType(Convert.ToByte(de.Key), Convert.ToString(de.Value)));
				}
			// Entries come out of a resource set in no fixed order, so the list is sorted by name
			// for display.
			al.Sort(new NameValueComparer());
			return al;
		}

		/// <summary>
		/// Compares two NamevalueTypes.
		/// </summary>
		private class NameValueComparer : IComparer
		{
			#region IComparer Members

			public int Compare(object a, object b)
			{
				return String.Compare(((NameValueType)a).Name , ((NameValueType)b).Name);
			}

			#endregion
		}

		#region Properties

		public byte ID
		{
			get {return _id;}
			set {_id=value;}
		}
		public string Name
		{
			get {return _name;}
			set {_name=value;}
		}

		#endregion
	}
}
