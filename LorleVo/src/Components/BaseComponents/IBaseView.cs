/*
 * Gives a view an untyped Context object that callers can read and replace.
 */
namespace LorleVo.Components.BaseComponents
{
	public interface IBaseView
	{
		object Context { get; set; }
	}
}
