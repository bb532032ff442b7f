/*
 * Asynchronous photo capture contract whose result is an ImageData model.
 */
using System.Threading.Tasks;
using LorleVo.Models;

namespace LorleVo.Services
{
	public interface IImageCapture
	{
		Task<ImageData> TakePhotoAsync();
	}
}
