/*
 * Popup contract: a one-button alert, a two-button alert returning a bool, and an action sheet
 * returning a string.
 */
using System.Threading.Tasks;

namespace LorleVo.Components
{
	public interface IPopupComponent
	{
		Task DisplayAlertAsync(string title, string description, string cancel);

		Task<bool> DisplayAlertAsync(string title, string description, string accept, string cancel);

		Task<string> DisplayActionSheetAsync(string title, string cancelText, string deleteText,
			params string[] options);

	}
}
