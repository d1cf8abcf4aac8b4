/*
 * Extension methods that change some channels of an Image, Text, TextMeshProUGUI or SpriteRenderer
 * color and keep the rest.
 */
using UnityEngine;
using UnityEngine.UI;
public static class ColorExtension
{
    public static void setColorA(this Image t, float a)
    {
        // color returns a struct copy, so it is changed in a local and assigned back; every method
        // here follows this pattern.
        var c = t.color;
        c.a = a;
        t.color = c;
    }
    public static void setColorA(this Text t,float a)
    {
        var c = t.color;
        c.a = a;
        t.color = c;
    }
    public static void setColorA(this TMPro.TextMeshProUGUI t, float a)
    {
        var c = t.color;
        c.a = a;
        t.color = c;
    }
    public static void setColorA(this SpriteRenderer t, float a)
    {
        var c = t.color;
        c.a = a;
        t.color = c;
    }
    /// <summary>
    /// Alpha is kept from the current color.
    /// </summary>
    public static void setColor(this SpriteRenderer t, float r,float g,float b)
    {
        var c = t.color;
        c.r = r;
        c.g = g;
        c.b = b;
        t.color = c;
    }
    public static void setColor(this SpriteRenderer t, float r, float g, float b,float a)
    {
        var c = t.color;
        c.r = r;
        c.g = g;
        c.b = b;
        c.a = a;
        t.color = c;
    }
    public static void setColor(this Image t, float r, float g, float b,float a)
    {
        var c = t.color;
        c.r = r;
        c.g = g;
        c.b = b;
        c.a = a;
        t.color = c;
    }
    public static void setColor(this Image t, float r, float g, float b)
    {
        var c = t.color;
        c.r = r;
        c.g = g;
        c.b = b;
        t.color = c;
    }
    

}
