/*
 * Presents real touches and the left mouse button as one AppTouch, so callers can loop TouchCount
 * times and call GetTouch for each index. Every call returns the same shared AppTouch, overwritten
 * in place, so values must be copied before the next call; null means neither touch nor mouse
 * input.
 */
using UnityEngine;

public static class AppTouchUtil
{
    private static bool IsMouseTouch;
    private static AppTouch TempAppTouch = new AppTouch();


    public static int TouchCount()
    {
        int n = Input.touchCount;
        // Reports at least one so a caller's loop still reaches GetTouch for mouse input when no
        // finger is down.
        if (n < 1)
        {
            n = 1;
        }
        return n;
    }
    public static AppTouch GetTouch(int i)
    {
        //여유롭게 터치 정보 가져오자. ... 터치 GC 안남기려고ㅠㅠ
        if (Input.touchCount >= 1)
        {
            Touch t = Input.GetTouch(i);
            AppTouch aT = TempAppTouch;
            aT.FingerID = t.fingerId;
            aT.Info = t.phase;
            aT.Vec2 = t.position;
            return aT;
        }
        if (Input.GetMouseButtonDown(0))
        {
            IsMouseTouch = true;
            AppTouch aT = TempAppTouch;
            aT.FingerID = 0;
            aT.Info = TouchPhase.Began;
            aT.Vec2 = Input.mousePosition;
            return aT;
        }
        if (Input.GetMouseButtonUp(0))
        {
            IsMouseTouch = false;
            AppTouch aT = TempAppTouch;
            aT.FingerID = 0;
            aT.Info = TouchPhase.Ended;
            aT.Vec2 = Input.mousePosition;
            return aT;
        }
        // IsMouseTouch keeps reporting Moved on frames between press and release; touches are
        // checked first, so they take priority over the mouse.
        if (IsMouseTouch || Input.GetMouseButton(0))
        {
            AppTouch aT = TempAppTouch;
            aT.FingerID = 0;
            aT.Info = TouchPhase.Moved;
            aT.Vec2 = Input.mousePosition;
            return aT;
        }
        return null;
    }

}
