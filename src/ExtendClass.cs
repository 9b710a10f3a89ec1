/*
 * Extensions on UI graphics: SetActive shows or hides the graphic's GameObject, and SetAlpha sets
 * its alpha on the 0-255 scale.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ExtendClass
{
    public static void SetActive(this Graphic graphic, bool active)
    {
        graphic.gameObject.SetActive(active);
    }

    public static void SetAlpha(this Image image, float alpha)
    {
        Color color = image.color;
        color.a = alpha / 255f;
        image.color = color;
    }
}
