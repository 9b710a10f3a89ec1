/*
 * Chooses a UI blur level, from none up to the most detailed.
 */
namespace Coffee.UIExtensions
{
	/// <summary>
	/// Blurモード
	/// </summary>
	public enum BlurMode
	{
		None,
		FastBlur,
		MediumBlur,
		DetailBlur,
	}
}
