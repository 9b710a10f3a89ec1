/*
 * The game's bundle version, as an editor script would write it from the player settings.
 */
public static class CurrentBundleVersion
{
    public static readonly string version = "1.0.0";
}
