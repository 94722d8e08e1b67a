/*
 * Reads and writes one TData object as Xml, at the virtual path a subclass returns from
 * GetXmlFullVirtualFilePath. The path is mapped through HttpContext.Current, so calls need a live
 * request. LoadData replaces Persisted with what the file holds. SaveData first creates the file's
 * folder, then writes Persisted over the file.
 */
using System.IO;
using System.Web;
using System.Xml.Serialization;

namespace SytaVik.AspNet
{
	/// <summary>
	/// Keeps a manager's persisted data as Xml at a virtual path of the site
	/// </summary>
	public abstract class Management<TData> where TData : new()
	{
		TData persisted = new TData();

		public TData Persisted { get { return this.persisted; } set { this.persisted = value; } }

		protected abstract string GetXmlFullVirtualFilePath();

		string XmlFullMappedPath
		{
			get { return HttpContext.Current.Server.MapPath(GetXmlFullVirtualFilePath()); }
		}

		public void LoadData()
		{
			// File.OpenRead throws when the file is absent, and Persisted then keeps its old
			// value.
			using (FileStream Stream = File.OpenRead(XmlFullMappedPath))
				Persisted = (TData)new XmlSerializer(typeof(TData)).Deserialize(Stream);
		}

		public void SaveData()
		{
			string MappedPath = XmlFullMappedPath;
			Directory.CreateDirectory(Path.GetDirectoryName(MappedPath));

			// File.Create truncates an existing file, so a save replaces the whole document.
			using (FileStream Stream = File.Create(MappedPath))
				new XmlSerializer(typeof(TData)).Serialize(Stream, Persisted);
		}
	}
}
