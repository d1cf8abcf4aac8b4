/*
 * Runs a one-time startup of four scene managers: Awake or the static entry point reaches Init,
 * and the static isInit flag, set before the calls, stops the InitInst sequence from running
 * again.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class InitInstMana : MonoBehaviour
{
    public UnityIAP_Mediator _UnityIAP_Mediator;
    public LoadBackCanvas _LoadBackCanvas;
    public DebugMana _DebugMana;

    public StaticMana _StaticMana;
    
    static bool isInit = false;

	void Awake()
	{
        Init();
	}

    public static void StaticInit()
    {
        if(!isInit){
            // Lets code that runs before this Awake force startup; it needs a scene object named
            // InitMana that carries this component.
            InitInstMana initInstMana = GameObject.Find("InitMana").GetComponent<InitInstMana>();
            initInstMana.Init();
        }
    }

    void Init()
	{
        if(!isInit){
            isInit = true;
            
            _UnityIAP_Mediator.InitInst();
            _LoadBackCanvas.InitInst();
            _DebugMana.InitInst();
            _StaticMana.InitInst();
        }
    }
}
