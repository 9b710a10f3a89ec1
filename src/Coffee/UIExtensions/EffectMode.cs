namespace Coffee.UIExtensions
{
	/// <summary>
	/// Effect modes.
	/// </summary>
	public enum EffectMode {

		/// <summary>
		/// Do not effect.
		/// </summary>
		None,

		/// <summary>
		/// Mix the grayscale.
		/// </summary>
		Grayscale,

		/// <summary>
		/// Mix the sepia color.
		/// </summary>
		Sepia,

		/// <summary>
		/// Mix the nega color.
		/// </summary>
		Nega,

		/// <summary>
		/// Make pixelation.
		/// </summary>
		Pixel,
	}
}
