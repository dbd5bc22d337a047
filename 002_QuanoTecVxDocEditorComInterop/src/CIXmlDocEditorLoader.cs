using System.Runtime.InteropServices;
using QuanoTec.VxDocEditor;
namespace QuanoTec.VxDocEditor.ComInterop
{
	/// <summary>
	/// <para>COM Interface object to show an editing gui. It accepts an XML as a string and presents it in a form which is editable. </para>
	/// <para>After selecting OK, the user can retrieve the internally held XML, after editing, by calling XmlContent.</para>
	/// </summary>
	[ComSourceInterfaces(typeof(ICIXmlDocEditorLoader))]
	[ClassInterface(ClassInterfaceType.None)]
	public class CIXmlDocEditorLoader : ICIXmlDocEditorLoader
	{
		/// <summary>
		/// Created lazily by the first LoadXml and then reused, so later loads go to the same
		/// editor instance.
		/// </summary>
		private XmlDocEditorLoader editorLoader;

		public void LoadXml(string fileName, string xmlContent)
		{
			if (editorLoader == null)
			{
				editorLoader = new XmlDocEditorLoader();
			}
			editorLoader.LoadXml(fileName, xmlContent);
		}

		public string XmlContent
		{
			get
			{
				if (editorLoader != null)
				{
					return editorLoader.XmlContent;
				}
				// Before any LoadXml call, COM callers get null here rather than an error.
				return null;
			}
		}

		public bool ReturnConfirmed
		{
			get
			{
				// Reports false until something has been loaded.
				return editorLoader != null ? editorLoader.ReturnConfirmed : false;
			}
		}

		public bool HasBeenChanged
		{
			get
			{
				return editorLoader != null ? editorLoader.HasBeenChanged : false;
			}
		}
	}
}
