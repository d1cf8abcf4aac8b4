/*
 * Handles the Android back key. Pairs of GameObject and callback are kept in a static stack with
 * the newest first, and each Escape release runs the callback of the first active object, with the
 * end-confirmation window taking priority. Entries come from a reusable pool. When no entry
 * handles the key, the game saves and the confirmation window opens. EndON sets a pending quit
 * that UPD carries out after a short delay. UPD is not a Unity message name, so it runs only when
 * other code calls it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AndroidEscapeFunc : MonoBehaviour
{
    private class Obj_Func
    {
        public GameObject obj;
        public UnityAction func;
    }
    /// <summary>
    /// objList holds every entry ever created, for reuse. escapeFunc holds the registered entries
    /// in priority order, newest at index 0.
    /// </summary>
    private static List<Obj_Func> objList = new List<Obj_Func> ();
    private static List<Obj_Func> escapeFunc = new List<Obj_Func> ();
    /// <summary>
    /// Reuses the first pooled entry whose obj is null. Unity's == also reports destroyed objects
    /// as null. A new entry is created only when no such entry exists.
    /// </summary>
    private static Obj_Func GetObjFunc()
    {
        foreach (Obj_Func o in objList)
        {
            if (o.obj == null)
            {
                o.func = null;

                return o;
            }
        }
        Obj_Func objFunc = new Obj_Func();
        objFunc.obj = null;
        objFunc.func = null;

        objList.Add(objFunc);

        return objFunc;
    }
    public static void AddEscapeFunc(GameObject obj, UnityAction f)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        Obj_Func objFunc = GetObjFunc();

        objFunc.obj = obj;
        objFunc.func = f;

        // Inserting at the front makes the most recently registered object the first one tried on
        // Escape.
        escapeFunc.Insert(0, objFunc);
    }
    /// <summary>
    /// Keeps the entry in place with no callback. In UPD, a null callback on the first active match
    /// makes Escape return and do nothing, so entries below it and the end window are blocked.
    /// </summary>
    public static void SetFuncNull(GameObject obj)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        for (int i = 0; i < escapeFunc.Count; i++)
        {
            Obj_Func o = escapeFunc[i];

            if (o.obj == obj)
            {
                o.func = null;
            }
        }
    }
    public static void RemoveEscapeFunc(GameObject obj)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        for (int i = 0; i < escapeFunc.Count; i++)
        {
            Obj_Func o = escapeFunc[i];

            if (o.obj == obj)
            {
                escapeFunc.Remove(o);
                o.obj = null;
                o.func = null;

                // Removing an entry shifts the later ones left, so the scan restarts. The loop's
                // i++ turns -1 into 0.
                i = -1;
            }
        }

        // When 10 or more entries remain, entries whose objects are destroyed or inactive are also
        // removed.
        if (escapeFunc.Count >= 10)
        {
            for (int i = 0; i < escapeFunc.Count; i++)
            {
                Obj_Func o = escapeFunc[i];

                if (o.obj == null || o.obj.activeInHierarchy == false)
                {
                    escapeFunc.Remove(o);
                    o.obj = null;
                    o.func = null;

                    i = -1;
                }
            }
        }
    }
    private static void AllRemoveEscapeFunc()
    {
        for (int i = 0; i < escapeFunc.Count; i++)
        {
            Obj_Func o = escapeFunc[i];
            o.obj = null;
            o.func = null;
        }
        escapeFunc.Clear();
    }

    public MainGame mainGame;

    public GameEndKakuninWindow endKakuninWindow;

    private bool endOn = false;
    private float endTime;

    /// <summary>
    /// Saves only on the first call. The quit itself happens later in UPD.
    /// </summary>
    public void EndON()
    {
        if(endOn == false)
        {
            if (mainGame != null)
            {
                mainGame.allSave();
            }
            endOn = true;
        }
    }

    public void UPD()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if(escapeFunc.Count != 0)
            {
                // While the confirmation window is open, its own entry is handled first, wherever
                // it sits in the stack.
                if (endKakuninWindow.gameObject.activeInHierarchy)
                {
                    for (int i = 0; i < escapeFunc.Count; i++)
                    {
                        Obj_Func o = escapeFunc[i];

                        if (o.obj != null && o.obj.activeInHierarchy && o.obj == endKakuninWindow.gameObject)
                        {
                            UnityAction func = o.func;
                            if (func == null)
                            {
                                return;
                            }
                            // The entry is removed before the callback runs, so a callback that
                            // registers again keeps its new entry.
                            RemoveEscapeFunc(o.obj);
                            func();
                            return;
                        }
                    }
                }

                for (int i = 0; i < escapeFunc.Count; i++)
                {
                    Obj_Func o = escapeFunc[i];

                    if (o.obj != null)
                    {
                        if (o.obj.activeInHierarchy)
                        {
                            UnityAction func = o.func;
                            if (func == null)
                            {
                                return;
                            }
                            RemoveEscapeFunc(o.obj);
                            func();
                            return;
                        }
                    }
                }

                // No entry had an active object, so all entries are dropped.
                AllRemoveEscapeFunc();
            }

            if (mainGame != null)
            {
                // Reached only when no callback handled the key. In game, the window opens only if
                // IsGameTouch returns true.
                if (MainTuchCheck.inst.IsGameTouch() == false)
                {
                    return;
                }
            }
            if (!endOn && !endKakuninWindow.gameObject.activeInHierarchy)
            {
                if (mainGame != null)
                {
                    mainGame.allSave();
                }

                endKakuninWindow.Open();
            }
        }
        else if (endOn)
        {
            // Counts only frames without an Escape release. Once more than 0.2 seconds have built
            // up, the application quits.
            endTime += Time.deltaTime;

            if (endTime > 0.2f)
            {
                endOn = false;

                Application.Quit();
            }
        }
    }
}
