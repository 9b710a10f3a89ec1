namespace Coffee.UIExtensions
{
	/// <summary>
	/// Interface for effects that store their parameters in a shared parameter texture.
	/// </summary>
	public interface IParameterTexture
	{
		/// <summary>
		/// Index of this effect's parameters in the texture.
		/// </summary>
		int parameterIndex { get; set; }

		/// <summary>
		/// The parameter texture.
		/// </summary>
		ParameterTexture ptex { get; }
	}
}
