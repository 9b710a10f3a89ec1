/*
 * Stands in for UIEffect's ParameterTexture (Coffee.UIExtensions), named only by the game's loose
 * IParameterTexture interface.
 */
namespace Coffee.UIExtensions
{
    public class ParameterTexture
    {
    }
}
