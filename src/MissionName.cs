/*
 * Names the missions, 0-based: value k is the class Mission{k+1} and the mission number k+1. The
 * 24 playable missions are m0..m23, three difficulties per game; m24 and m25 are the empty
 * Mission25 and Mission26.
 */
public enum MissionName
{
    m0, m1, m2, m3, m4, m5, m6, m7, m8, m9, m10, m11, m12,
    m13, m14, m15, m16, m17, m18, m19, m20, m21, m22, m23, m24, m25,
}
