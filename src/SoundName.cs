/*
 * Identifies each sound the game plays, with the background music first and the effect clips after
 * it.
 */
using UnityEngine;


public enum SoundName
{
    Bgm_Normal,
    effect_button,
    effect_combi,
    effect_pickup,
    effect_use,
    effect_success,
    effect_failed,
    effect_Sleep,
    effect_SleepYawn,
    effect_ManWalk,
    effect_ManScared,
    effect_GirlScared,
    effect_ManFall,
    effect_ToiletPaper,
    effect_ZombieWalk,
    effect_ManBellow,
    effect_Dog,
    effect_MomAngry,
    effect_Cloth,
    effect_Explosion,
    effect_Shoot,
    effect_MomPat,
    effect_BubbleBroken,
    /// <summary>
    /// Appending new names at the end leaves every earlier value unchanged.
    /// </summary>
    effect_button2,
    effect_button3,
}
