/*
 * Converts Unix-time strings or numbers into whole-day IDs and rank/total pairs into a 1–100
 * percentile, and runs one shared delayed callback at a time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class TRankTool
{
    private static Tween dlay_Tween = null;
    public static int getDayID(string unixTimeStr)
	{
		double num = double.Parse(unixTimeStr);
		double num2 = num / 86400.0;
		return (int)num2;
	}
	public static int getDayID(double unixTime)
	{
		return (int)(unixTime / 86400.0);
	}
	public static double getUnixTime(string unixTimeStr)
	{
		double result = double.Parse(unixTimeStr);
		return result;
	}
	public static void delay(float time, TweenCallback callback)
	{
		if (TRankTool.dlay_Tween != null)
		{
			TRankTool.dlay_Tween.Kill(false);
		}
		TRankTool.dlay_Tween = DOVirtual.DelayedCall(time, callback, true);
	}
	/// <summary>
	/// Example: rank 5 of 100 gives 5/100*99+1 = 5.95, truncated to 5; rank 0 gives 1.
	/// </summary>
	public static int getZyuni(int rank, int sumPlayer)
	{
		return (int)((float)rank / sumPlayer * 99f + 1f);
	}
}
