namespace Coffee.UIExtensions
{
	/// <summary>
	/// Shadow styles.
	/// </summary>
	public enum ShadowStyle {
		/// <summary>
		/// No shadow.
		/// </summary>
		None,

		/// <summary>
		/// Like normal shadow style.
		/// </summary>
		Shadow,

		/// <summary>
		/// Double blur shadow.
		/// </summary>
		Outline,

		/// <summary>
		/// Outline for character.
		/// </summary>
		Outline8,

		/// <summary>
		/// The third shadow for UGUI.
		/// </summary>
		Shadow3,
	}
}
