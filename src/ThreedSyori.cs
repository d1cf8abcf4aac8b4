/*
 * Splits collision management between the main thread and a background worker, using the volatile
 * flag on as a handshake. Once gameStartOn is set, Update runs ManaCollider3 and then raises the
 * flag. The worker polls every 100 ms, runs ManaCollider1 and then ManaCollider2 with the enemy
 * floor data, and clears the flag. threadPause skips worker passes without ending the loop.
 */
using UnityEngine;
using System.Xml.Schema;
using System.Threading;

public class ThreedSyori : MonoBehaviour
{
    public static ThreedSyori inst;

    public MainGame mainC;

    EnemyFloorManager enemyFloorMana;

    private Thread m_Thread;

    volatile bool on;
    public bool threadPause;

    void Start()
    {
        inst = this;
        enemyFloorMana = mainC.enemyFloorMana;

        this.m_Thread = new Thread(new ThreadStart(this.procOnThread));
        // .NET cannot abort a thread, so the worker must not keep the process alive after quit.
        this.m_Thread.IsBackground = true;
        this.m_Thread.Start();
    }

    private void procOnThread()
    {
        //プロセス処理を繰り返す
        while (true)
        {
            if (on && !threadPause)
            {
                enemyFloorMana.ManaCollider1();
                mainC.myMana.ManaCollider2(enemyFloorMana.floorOnEnemy);

                on = false;
            }
            Thread.Sleep(100);
        }
    }

    //終了時にスレッドを終了する
    void OnApplicationQuit()
    {
        if (this.m_Thread != null)
        {
            this.m_Thread.Abort();
        }
    }

    public void optionON()
    {
    }

    float ManeColliderTime;

    private void Update()
    {
        if (!mainC.gameStartOn)
            return;

        if (!on)
        {
            // The timer advances only while no pass is pending; at 60 fps (0.0167 s frames) the
            // 0.105 s threshold is crossed on the seventh frame.
            ManeColliderTime += Time.deltaTime;
            if(ManeColliderTime>0.105f)
            {
                ManeColliderTime = 0;
                mainC.enemyFloorMana.ManaCollider3(mainC.myMana.myFloorTiems);
                on = true;
            }
           
        }
    }
}
