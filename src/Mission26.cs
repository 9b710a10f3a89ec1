/*
 * Declares a mission with no members beyond those of MissionBase.
 */
using UnityEngine;

public class Mission26:MissionBase
{
}
