/*
 * Provides a server-anchored clock. Callers pass a callback to StartFunc, which either answers at
 * once from a recent cached server time or queues a request that Update sends after a short delay.
 * The reply arrives in Receive, which stores the server time and schedules a save to storage.
 * FuncEnd then calls every queued callback once and clears the queue. A failed request is retried
 * twice with growing delays before the callbacks get mode 0. GetVarAndTime decides whether a send
 * also asks for version data, and it routes its reply back into Receive.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetTIME : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the single instance that other code reaches.
    /// </summary>
    public static GetTIME inst;

    public GetVarAndTime getVarAndTime;
     
    /// <summary>
    /// postOn means a send is wanted and waits for postOnDelayTime; postStartOn means a send is in
    /// flight, which blocks further sends and pauses the cached clocks until Receive runs.
    /// </summary>
    bool postOn = false;
    bool postStartOn = false;


    string u1 = string.Empty;
    string u2 = string.Empty;
    string u3 = string.Empty;

    /// <summary>
    /// Once this is set to 1 nothing here resets it, so every later StartFunc with a cached server
    /// time ends with mode 0.
    /// </summary>
    int makimodosiCheatUse = 0;
    int reStartTimes = 0;
    /// <summary>
    /// Counts down in Update while no send is in flight: 0.5 s before the first send, 2.5 s after
    /// each send, and reStartTimes times 0.5 s before a retry.
    /// </summary>
    float postOnDelayTime = 0.5f;

    bool isFreshTime=false;
    
    void Awake()
    {
        inst = this;
        getVarAndTime = new GetVarAndTime(this);
        // An inactive object gets no Update calls, so requests queued by StartFunc are never sent.
        if (DebugMana.inst.isDebugDisabledNet == true)
        {
            this.gameObject.SetActive(false);
        }
    }

    public delegate void Func1(int mode, double time);
    HashSet<Func1> funcList = new HashSet<Func1>();

    /// <summary>
    /// Values below zero mean no reply has arrived yet. Both UpData values start at the received
    /// server time.
    /// </summary>
    double parentLocalTime = -1;
    double parentNetTime = -1;
    double parentNetTimeUpData = -1;
    double parentNetTimeUpDataKanzen = -1;
    
    /// <summary>
    /// Seconds left until lastRealTime is written to storage; a negative value means no save is
    /// pending.
    /// </summary>
    float lastRealTimeSaveTimer = -1;
    /// <summary>
    /// A negative value means not yet known; GetLastRealTime then loads it from storage.
    /// </summary>
    double lastRealTime = -2;



    public void SetServerInfo_TimeServer(string u1,string u2 ,string u3) 
    {
        this.u1 = u1;
        this.u2 = u2;
        this.u3 = u3;
    }

    void NormalPOST()
    {

        string url;
        float randomVal = Random.value;
        // Each of the three configured servers is picked with about a one-third chance.
        if (randomVal < 0.333)
        {
            url = u1;
        }
        else if (randomVal < 0.667)
        {
            url = u2;
        }
        else
        {
            url = u3;
        }

        // Falls back to the built-in address when the chosen URL is empty or lacks either marker.
        if (url == string.Empty || url.IndexOf("/GetTIME") == -1 || url.IndexOf(".php") == -1)
        {
            url = TTKURL.url_GetTime;
        }
        
        
        // The shared dictionary is cleared first, so only this key is sent.
        WWWMana.inst.tempDict.Clear();
        WWWMana.inst.tempDict.Add("s_key", "YOUR_TIME_SERVER_KEY");


        WWWMana.inst.POST(Receive, url, WWWMana.inst.tempDict, 1);
    }

    void VarAndMenteAndTimePOST()
    {
        getVarAndTime.VarAndMenteAndTimePOST();
    }

    //-----------------------------------------------------------------------------------------------
    // Update
    //-----------------------------------------------------------------------------------------------

    void Update()
    {
        if (postStartOn == false)
        {
            if (postOn == false)
            {
                // Once a reply exists, Kanzen advances at real speed while UpData advances at half
                // speed. StartFunc uses the lag of UpData behind the device clock to age out the
                // cache.
                if (parentNetTimeUpData > 0)
                {
                    parentNetTimeUpDataKanzen += Time.deltaTime;
                    parentNetTimeUpData += Time.deltaTime * 0.5f;
                }
            }

            postOnDelayTime -= Time.deltaTime;
            if (postOnDelayTime <= 0 && postOn == true)
            {
                postOn = false;
                postOnDelayTime = 2.5f;
                postStartOn = true;

                // The combined request runs on the first send and again after 13 minutes; all
                // other sends use the plain time request.
                if (getVarAndTime.IsShouldBeExecute() == false)
                {
                    NormalPOST();
                }
                else
                {
                    VarAndMenteAndTimePOST();
                }

            }
        }
        
        if (lastRealTimeSaveTimer > 0)
        {
            // The save fires once, 5 s after the latest reply; a newer reply restarts the wait.
            lastRealTimeSaveTimer -= Time.deltaTime;
            if (lastRealTimeSaveTimer <= 0)
            {
                ES2Load.Save<double>(lastRealTime, "irana/glrt");
            }
        }
    }


    public void Receive(Dictionary<string, string> dict)
    {
        postStartOn = false;

        if (dict != null)
        {
            // The expected key is "time" with a leading byte-order mark.
            if (dict.ContainsKey("\uFEFFtime"))
            {
                // Stores the device and server times of this reply and resets both cached clocks
                // to the server time.
                parentLocalTime = GALBETIATime.getNowTime();
                lastRealTime = parentNetTime = double.Parse(dict["\uFEFFtime"]);
                lastRealTimeSaveTimer = 5f;
                parentNetTimeUpData = parentNetTime;
                parentNetTimeUpDataKanzen = parentNetTimeUpData;
                isFreshTime = true;
                FuncEnd(1, parentNetTime);
            }
            else
            {
                FuncEnd(0, 0);
            }
        }
        //WWWFailed
        else if(reStartTimes <= 1)
        {
            ReStart();
        }
        else
        {
            FuncEnd(0, 0);
        }


    }

    void FuncStart(Func1 func)
    {
        funcList.Add(func);
    }
    void FuncEnd(int mode, double num)
    {
        postOn = false;
        // Cached answers use mode 2 internally, but callers see 1 either way.
        if (mode == 2) mode = 1;

        // Every callback queued since the last end runs once, and then the queue is emptied.
        // Because funcList is a HashSet, a delegate added twice runs only once.
        foreach (Func1 func in funcList)
        {
            func(mode, num);
        }
        funcList.Clear();
    }


    void ReStart()
    {
        reStartTimes++;
        postOnDelayTime = (float)reStartTimes * 0.5f;
        // No new send is queued while one is still in flight.
        if (postStartOn == false)
        {
            postOn = true;
        }
    }

    public void StartFunc(Func1 func)
    {
        reStartTimes = 0;

        FuncStart(func);
        if (parentNetTime > 0)
        {
            double now = GALBETIATime.getNowTime();
            // A device clock more than 79 s behind the last server time counts as set back.
            if(now > parentNetTime - 79f)
            {
                // If the device clock matched the server at the reply, this gap grows by half a
                // second per second of Update. The cache therefore answers for about 240 s.
                double nowtime = now - parentNetTimeUpData;
                if (nowtime < (60.0 * 2.0) && Application.internetReachability != NetworkReachability.NotReachable)
                {
                    // Gives callers the later of the real-speed cached server time and the device
                    // time.
                    if(parentNetTimeUpDataKanzen > now)
                    {
                        FuncEnd(2, parentNetTimeUpDataKanzen);
                    }
                    else
                    {
                        FuncEnd(2, now);
                    }
                    return;
                }
            }
            else
            {
                GALBETIATime.MissRightTimeCount++;
                makimodosiCheatUse = 1;
            }
            if(makimodosiCheatUse == 1)
            {
                FuncEnd(0, 0);
                return;
            }
        }

        if (postStartOn == false)
        {
            postOn = true;
        }

    }

    public bool IsNetGet()
    {
        if (parentNetTime > 0) return true;
        return false;
    }

    public void GetAppPause()
    {
        isFreshTime = false;
    }
    
    /// <summary>
    /// Returns -1 after an app pause until the next reply, and also while MissRightTimeCount is
    /// zero.
    /// </summary>
    public double GetNetTimeSec()
    {
        if (isFreshTime == false) return -1;
        if (GALBETIATime.MissRightTimeCount == 0) return -1;

        return parentNetTimeUpDataKanzen;
    }

    public double GetMaxNowTime_NetOrDvice()
    {
        // Uses only the in-memory lastRealTime, which stays -2 until a reply arrives or
        // GetLastRealTime loads it.
        double time = GALBETIATime.getNowTime();
        if (time < lastRealTime)
        {
            time = lastRealTime;
        }

        return time;
    }

    double GetLastRealTime()
    {
        if(lastRealTime < 0)
        {
            lastRealTime = ES2Load.LoadDouble(-1d, "irana/glrt", false, 0d);
        }
        
        return lastRealTime;
    }
    public bool IsOKLastTime()
    {
        double timenow = GALBETIATime.getNowTime();
        double last = GetLastRealTime();

        // True when nothing is stored or the stored server time is less than 120 s ahead of the
        // device clock. For example, stored 1000 with device 900 passes because 1000 < 1020, while
        // device 800 fails because 1000 < 920 is false.
        if(last < 0)
        {
            return true;
        }

        if(last < timenow + 60 * 2)
        {
            return true;
        }
        return false;
    }
}
