/*
 * Delays a save: dddStartFunc arms, or restarts, a 14-second countdown of scaled frame time, and
 * Update calls ES2VarFennozo.Save once with 0 and "crystal" when it drops below zero.
 */
using UnityEngine;

public class Save2Mana : MonoBehaviour
{
    public MainParameMana mainParaMana;
    public MyManager myMana;

    private bool dddOn;

    public void dddStartFunc()
    {
        dddOn = true;
        dddTime = 14;

    }

    void dddSave()
    {
        ES2VarFennozo.Save(0, "crystal");
    }

    private float dddTime;


    void Update()
    {

        if(dddOn)
        {
            dddTime -= Time.deltaTime;
            if(dddTime < 0)
            {
                dddOn      = false;
                dddTime    = 0;
                dddSave();
            }
        }
    }

}
