namespace Coffee.UIExtensions
{
	/// <summary>
	/// Effect areas.
	/// </summary>
	public enum EffectArea {
		/// <summary>
		/// Apply the effect over the RectTransform area.
		/// </summary>
		RectTransform,

		/// <summary>
		/// Apply the effect fit graphic pixels.
		/// </summary>
		Fit,

		/// <summary>
		/// Apply the effect fit characters.
		/// </summary>
		Character,
	}
}
