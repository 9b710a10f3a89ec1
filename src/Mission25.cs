/// <summary>
/// Adds no members; all behaviour comes unchanged from MissionBase.
/// </summary>
public class Mission25:MissionBase
{
}
