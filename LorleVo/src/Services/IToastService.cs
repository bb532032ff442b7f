/*
 * Toast contract: a message shown long or short, at top or bottom.
 */
using LorleVo.Enums;

namespace LorleVo.Services
{
	public interface IToastService
	{
		void ShowMessage(string message, ByUiToastLength byUiToastLength, ByUiSnackToastLocation byUiSnackToastLocation);
	}
}
