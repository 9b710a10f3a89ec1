/*
 * Returns sum distinct random integers from min (inclusive) to max (exclusive), in the order they
 * were drawn.
 */
using System.Collections;
using UnityEngine;

public class RandomNumber : MonoBehaviour
{

    public static int[] getRandoms(int sum, int min, int max)
    {
        int[] arr = new int[sum];
        int count = 0;
        Hashtable ht = new Hashtable();
        System.Random rand = new System.Random();
        // This requires sum ≤ max − min, or no new value can ever be found and the loop never
        // ends.
        while (ht.Count < sum)
        {
            int num = rand.Next(min, max);
            if (!ht.ContainsValue(num))
            {
                ht.Add(num, num);
                arr[count] = num;
                count++;
            }
        }
        return arr;
    }
}
