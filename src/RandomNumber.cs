/*
 * Returns count distinct random integers from min (inclusive) to max (exclusive), in the order they
 * were drawn.
 */
using System.Collections;
using UnityEngine;

public class RandomNumber : MonoBehaviour
{

    public static int[] getRandoms(int count, int min, int max)
    {
        int[] arr = new int[count];
        int filled = 0;
        Hashtable ht = new Hashtable();
        System.Random rand = new System.Random();
        // This requires count ≤ max − min, or no new value can ever be found and the loop never
        // ends.
        while (ht.Count < count)
        {
            int value = rand.Next(min, max);
            if (!ht.ContainsValue(value))
            {
                ht.Add(value, value);
                arr[filled] = value;
                filled++;
            }
        }
        return arr;
    }
}
