/*
 * Sends two kinds of request to one server address through WWWMana and passes the parsed reply to
 * a delegate the caller supplies. Send_First keeps its callback, and Receive_First reports mode 1
 * with the parsed time value, or mode 0 when the key is absent or the reply is null. Send_Second
 * keeps its callback and id, and Receive_Second reports mode 1 only if the reply has a dbok key,
 * echoing the stored id either way.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class GetKakinSerber : MonoBehaviour
{
	public static GetKakinSerber inst;
	public delegate void Func1(int mode, double a);
	public Func1 func;
	int intID;
	public delegate void Func2(int mode, int intID);
	Func2 func2;


	void Awake()
	{
		inst = this;
	}


	public void Receive_First(Dictionary<string, string> dict)
	{
		if(dict != null)
		{
			// Reply keys start with a U+FEFF byte-order-mark character, so the lookup must include
			// it to match.
			if(dict.ContainsKey("\uFEFFtime"))
				func(1, double.Parse(dict["\uFEFFtime"]));
			else
				func(0, 0);
		}
		else
		{
			func(0, 0);
		}
	}
	public void Send_First(Func1 func)
	{
		this.func = func;
		WWWMana.inst.tempDict.Clear();
		WWWMana.inst.tempDict.Add("s_key", "i54hz");
		WWWMana.inst.POST(Receive_First, TTKURL.url_GetKakinSerber181, WWWMana.inst.tempDict, 0);
	}


	public void Receive_Second(Dictionary<string, string> dict)
	{
		if(dict != null)
		{
			if(dict.ContainsKey("\uFEFFdbok"))
				func2(1, intID);
			else
				func2(0, intID);
		}
		else
		{
			func2(0, intID);
		}
	}
	public void Send_Second(Func2 func2, int intID)
	{
		// Only one pending callback and id are held, so a second call before the reply arrives
		// replaces them.
		this.func2 = func2;
		this.intID = intID;
		WWWMana.inst.tempDict.Clear();

		WWWMana.inst.tempDict.Add("s_key", "csl93z");
		WWWMana.inst.POST(Receive_Second, TTKURL.url_GetKakinSerber181, WWWMana.inst.tempDict, 0);
	}

}
