using System.Runtime.InteropServices;

namespace QuanoTec.VxDocEditor.ComInterop
{
	/// <summary>
	/// <para>COM Interface object to show an editing gui. It accepts an XML as a string and presents it in a form which is editable. </para>
	/// <para>After selecting OK, the user can retrieve the internally held XML, after editing, by calling XmlContent.</para>
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ICIXmlDocEditorLoader
	{
		/// <summary>
		/// Must be called before the properties return real values.
		/// </summary>
		void LoadXml(string fileName, string xmlContent);
		/// <summary>
		/// Read this after ReturnConfirmed is true to get the edited XML.
		/// </summary>
		string XmlContent { get; }
		bool ReturnConfirmed { get; }
		/// <summary>
		/// False when nothing has been loaded.
		/// </summary>
		bool HasBeenChanged { get; }
	}
}
