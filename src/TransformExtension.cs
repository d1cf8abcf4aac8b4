/*
 * Extension methods that set or shift single components of a Transform's position, rotation and
 * scale, and of a RectTransform's size, anchors, pivot and anchored position. Each reads the
 * current struct value into a local, changes only the named fields and assigns it back, because
 * the properties return copies and changing a returned copy would not move the object. Names
 * containing Local work in parent space, and names containing Pos work in world space.
 */
using UnityEngine;
using UnityEngine.UI;

public static class TransformExtension
{
    public static void addLocalY(this Transform transform, float addy)
    {
        var pos = transform.localPosition;
        pos.y += addy;
        transform.localPosition = pos;
    }

    /// <summary>
    /// Reads only the z Euler angle, which is the rotation in the 2D plane; setRoate writes it back
    /// and keeps x and y.
    /// </summary>
    public static float getRoate(this Transform transform)
    {
        return transform.localEulerAngles.z;
    }
    public static void setRoate(this Transform transform,float r)
    {
        var pos = transform.localEulerAngles;
        pos.z = r;
        transform.localEulerAngles = pos;
    }

    public static void setLocalX(this Transform transform, float x)
    {
        var pos = transform.localPosition;
        pos.x = x;
        transform.localPosition = pos;
    }
    /// <summary>
    /// Adds to x, whereas setLocalX replaces it.
    /// </summary>
    public static void PlusLocalX(this Transform transform, float x)
    {
        var pos = transform.localPosition;
        pos.x += x;
        transform.localPosition = pos;
    }
    public static void setLocalY(this Transform transform, float y)
    {
        var pos = transform.localPosition;
        pos.y = y;
        transform.localPosition = pos;
    }
    /// <summary>
    /// The z of the local position is kept.
    /// </summary>
    public static void setLocal(this Transform transform, float x, float y)
    {
        var pos = transform.localPosition;
        pos.x = x;
        pos.y = y;
        transform.localPosition = pos;
    }
    public static void setPosX(this Transform transform, float x)
    {
        var pos = transform.position;
        pos.x = x;
        transform.position = pos;
    }
    public static void setPosY(this Transform transform, float y)
    {
        var pos = transform.position;
        pos.y = y;
        transform.position = pos;
    }
    /// <summary>
    /// Sets world x and y while keeping world z.
    /// </summary>
    public static void setPosXY(this Transform transform, float x, float y)
    {
        var pos = transform.position;
        pos.x = x;
        pos.y = y;
        transform.position = pos;
    }
    public static void setPosXY(this Transform transform, Vector2 v2)
    {
        var pos = transform.position;
        pos.x = v2.x;
        pos.y = v2.y;
        transform.position = pos;
    }
    //平行移動 ここまで
    //拡大縮小 ここから
    public static void setScaleX(this Transform transform, double x)
    {
        var pos = transform.localScale;
        // The double is narrowed to float, the type Vector3 stores.
        pos.x = (float)x;
        transform.localScale = pos;
    }
    public static void setScaleX(this Transform transform, float x)
    {
        var pos = transform.localScale;
        pos.x = x;
        transform.localScale = pos;
    }
    public static void setScaleY(this Transform transform, float y)
    {
        var pos = transform.localScale;
        pos.y = y;
        transform.localScale = pos;
    }
    public static void setScale(this Transform transform, float x, float y)
    {
        var pos = transform.localScale;
        pos.x = x;
        pos.y = y;
        transform.localScale = pos;
    }
    /// <summary>
    /// Sets x and y to the same value and keeps z; setLocalScale(float) does the same.
    /// </summary>
    public static void setScale(this Transform transform, float xy)
    {
        var pos = transform.localScale;
        pos.x = xy;
        pos.y = xy;
        transform.localScale = pos;
    }
    public static void setLocalScale(this Transform transform, float xy)
    {
        var pos = transform.localScale;
        pos.y = pos.x = xy;
        transform.localScale = pos;
    }
    public static void setLocalScale(this Transform transform, float x, float y)
    {
        var pos = transform.localScale;
        pos.y = y;
        pos.x = x;
        transform.localScale = pos;
    }
    public static void setLocalScaleX(this Transform transform, float x)
    {
        var pos = transform.localScale;
        pos.x = x;
        transform.localScale = pos;
    }
    //拡大縮小 ここまで

    //以下はRectTransformにのみ使用可能の関数

    public static void setHeight(this RectTransform transform, float h)
    {
        // sizeDelta is the size beyond what the anchors span, so it equals width and height only
        // when both anchors on an axis coincide.
        var ds = transform.sizeDelta;
        ds.y = h;
        transform.sizeDelta = ds;
    }
    /// <summary>
    /// Sets both sizeDelta axes, the same as SetWH.
    /// </summary>
    public static void setHeight(this RectTransform transform, float w, float h)
    {
        var ds = transform.sizeDelta;
        ds.x = w;
        ds.y = h;
        transform.sizeDelta = ds;

    }
    public static void SetWH(this RectTransform transform, float w, float h)
    {
        var ds = transform.sizeDelta;
        ds.x = w;
        ds.y = h;
        transform.sizeDelta = ds;
    }
    public static void SetW(this RectTransform transform, float w)
    {
        var ds = transform.sizeDelta;
        ds.x = w;
        transform.sizeDelta = ds;
    }
    public static void SetH(this RectTransform transform, float h)
    {
        var ds = transform.sizeDelta;
        ds.y = h;
        transform.sizeDelta = ds;
    }
    /// <summary>
    /// Assigning a Vector2 to position converts it back with z = 0, so the world z becomes 0,
    /// whereas setPosXY on a Transform keeps z.
    /// </summary>
    public static void SetPosXY(this RectTransform transform, Vector2 pos)
    {
        var pp = (Vector2)transform.position;
        pp.x = pos.x; pp.y = pos.y;
        transform.position = pp;
    }


    /// <summary>
    /// Changes only the horizontal offsets: offsetMin x is the left edge and offsetMax x the right
    /// edge, both relative to the anchors.
    /// </summary>
    public static void SetOffSetMinXMaxX(this RectTransform transform,float minx,float maxx)
    {
        var r = transform.offsetMin;
        r.x = minx;
        transform.offsetMin = r;
        var r1 = transform.offsetMax;
        r1.x = maxx;
        transform.offsetMax = r1;
    }

    public static void SetAnchorMin(this RectTransform transform, float x, float y)
    {
        var r = transform.anchorMin;
        r.x = x;
        r.y = y;
        transform.anchorMin = r;
    }
    public static void SetAnchorMax(this RectTransform transform, float x, float y)
    {
        var r = transform.anchorMax;
        r.x = x;
        r.y = y;
        transform.anchorMax = r;
    }
    /// <summary>
    /// Pivot is in normalized rect coordinates, 0 to 1 per axis, so 0.5, 0.5 is the center.
    /// </summary>
    public static void SetPivot(this RectTransform transform, float x,float y)
    {
        var r = transform.pivot;
        r.x = x;
        r.y = y;
        transform.pivot = r;
    }

    /// <summary>
    /// Sets the position of the pivot relative to the anchor reference point.
    /// </summary>
    public static void SetAnchoredPosition(this RectTransform transform, float x, float y)
    {
        var r = transform.anchoredPosition;
        r.x = x;
        r.y = y;
        transform.anchoredPosition = r;
    }

    //baseTFのRectTransformを、tfのRectTransformと同じ値に変更
    public static void setRectTransform(this Transform baseTF, Transform tf)
    {
        // The names are swapped: baseRect holds the source tf and rect holds the target baseTF.
        // Both must be RectTransforms, because the as casts give null otherwise.
        RectTransform baseRect = tf as RectTransform;
        RectTransform rect = baseTF as RectTransform;
        rect.localRotation = baseRect.localRotation;
        rect.localPosition = baseRect.localPosition;
        rect.localScale = baseRect.localScale;
        // Anchors are copied before anchoredPosition and sizeDelta because those two are measured
        // relative to the anchors.
        rect.anchorMax = baseRect.anchorMax;
        rect.anchorMin = baseRect.anchorMin;
        rect.anchoredPosition = baseRect.anchoredPosition;
        rect.sizeDelta = baseRect.sizeDelta;
        // Logs the target and source sizeDelta after the copy.
        Debug.Log(rect.sizeDelta + " " + baseRect.sizeDelta);
        rect.pivot = baseRect.pivot;
    }

}
