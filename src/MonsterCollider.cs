/*
 * Reports a 2D trigger contact with a "Gamer"-tagged collider to the assigned mission as Caught1
 * or Caught2, by index; any other index reports nothing.
 */
using UnityEngine;

public class MonsterCollider : MonoBehaviour
{

    public MissionBase Miss;
    public int index;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Gamer")
        {
            if(index == 1)
            {
                Miss.DoFail("Caught1");
            }
            else if(index == 2)
            {
                Miss.DoFail("Caught2");
            }
        }
    }
}
