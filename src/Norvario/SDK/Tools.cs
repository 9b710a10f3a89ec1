/*
 * Small helpers. RandomSort returns a shuffled copy of an array and leaves the array as it was.
 */
namespace Norvario.SDK
{
    public static class Tools
    {
        public static int[] RandomSort(this int[] array)
        {
            int[] result = (int[])array.Clone();
            for (int i = result.Length - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                int temp = result[i];
                result[i] = result[j];
                result[j] = temp;
            }
            return result;
        }
    }
}
