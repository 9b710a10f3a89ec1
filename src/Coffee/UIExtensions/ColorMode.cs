namespace Coffee.UIExtensions
{
	/// <summary>
	/// Color modes.
	/// </summary>
	public enum ColorMode {
		/// <summary>
		/// Override the color.
		/// </summary>
		Multiply,

		/// <summary>
		/// Keep the alpha, and override the color.
		/// </summary>
		Fill,

		/// <summary>
		/// Add the color.
		/// </summary>
		Add,

		/// <summary>
		/// Subtract the color.
		/// </summary>
		Subtract,
	}
}
