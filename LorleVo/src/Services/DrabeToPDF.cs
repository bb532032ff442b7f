using System.IO;
using System.Threading.Tasks;

namespace LorleVo.Services
{
	/// <summary>
	/// Enum of PDF open context type
	/// </summary>
	public enum PDFOpenContext
	{
		/// <summary>
		/// to view pdf inside app only if the device supports
		/// </summary>
		InApp, 
		/// <summary>
		/// to view pdf by choose other app to open pdf
		/// </summary>
		ChooseApp 
	};

	/// <summary>
	/// The PDF open context picks between an in-app viewer and letting the user choose another app.
	/// The content type should be application/pdf, and the stream holds the whole file content.
	/// </summary>
	public interface DrabeToOpenPDFPackage
	{
		/// <summary>
		/// Save and open with preferred PDF viewer and in-app viewer support
		/// </summary>
		/// <param name="fileName">name of the file may contain directory_path or device directory</param>
		/// <param name="contentType">application/pdf type</param>
		/// <param name="stream">memory stream holds the currents of PDF file.</param>
		/// <param name="context">Gets the PDF open context type to choose to view in app or another app</param>
		Task SaveAndView(string fileName, string contentType, MemoryStream stream, PDFOpenContext context);
	}
}
