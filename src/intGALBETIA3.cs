/*
 * Holds a large count as num times 10^zeroKETA with at most 12 significant digits in num, plus
 * sumKETA, the total digit count. It recounts digits with Log10 only when num leaves the band
 * sumKETA predicts, which is 10^(sumKETA-zeroKETA-1) up to but not including
 * 10^(sumKETA-zeroKETA). Growing past the band divides out digits over 12; dropping below it
 * multiplies held-back zeros back in. plu takes an intGALBETIA2 and minus an intGALBETIA, reading
 * their num and zeroKETA directly.
 */
using UnityEngine;
using System;

//以前のバージョンで計算スピードは問題ない。RとSUMを扱うタイミングが多すぎて変動が激しく遅くなることがあるようだ。この方法では大きな足し算はできない
//10のべき乗にちかいのは得意でない

public class intGALBETIA3
{
	public intGALBETIA3 ()
	{
	}
	
	int activeLimit=12;//計算・保存しているintのアクティブ桁の上限
	double makeActiveLine=Math.Log10(11);
	
	public double num;//たまに負が出る
	public int zeroKETA;//実際に入っているケタに対しどれけすべきか
	public int sumKETA;//ケタ数
	
	
	
	public static double[] pow10=setpow10();
	public static double[] setpow10(){
		double[] tt=new double[300];
		tt[0]=1;
		for(int i=1;i<tt.Length;i++){
			tt[i]=tt[i-1]*10;
		}
		return tt;
	}

	/// <summary>
	/// set stores the total digit count in sumKETA before any division; e.g. 1.5e14 is 15 digits,
	/// so zeroKETA becomes 3 and num 1.5e11.
	/// </summary>
	public void set(double p){
		num=p;
		
		sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		
		zeroKETA=0;
		int nn=sumKETA-activeLimit;
		if(nn>0){
			zeroKETA=nn;
			num/=pow10[zeroKETA];
		}
	}
	
	public void plu(double p){

		p/=pow10[zeroKETA];
		num+=p;
		
		// The first test short-circuits so a negative exponent never indexes pow10. Example:
		// sumKETA 14 with zeroKETA 2 expects num from 1e11 to below 1e12; reaching 1e12 enters
		// this branch.
		if(sumKETA-zeroKETA<0 || num>=pow10[sumKETA-zeroKETA]){//ケタ数が増えた場合
			int ssum=num!=0? (int)Math.Log10(num)+1:0;
			int nsum=ssum+zeroKETA;
			if(ssum>=activeLimit){//数値が大きすぎるのでケタを削る
				int dt=ssum-activeLimit;
				if(dt>=0){
					num/=pow10[dt];
					zeroKETA+=dt;
				}
			}
			// Example: num 999 with sumKETA 3, plus 1, gives 1000, ssum 4, no trim, and sumKETA 4.
			sumKETA=nsum;
		}else if(sumKETA-zeroKETA-1<0 || num<pow10[sumKETA-zeroKETA-1]){//sumKETAケタ数になってないとかんがえられる
			int ssum=num!=0? (int)Math.Log10(num)+1:0;
			int nsum=ssum+zeroKETA;
			//中途半端な数値が出てくる
			int dt=nsum-activeLimit;
			if(dt<0){
				dt=0;
			}
			// dt is the zeroKETA to keep and rt the zeros moved back into num; e.g. nsum 13 with
			// zeroKETA 4 keeps 1 and multiplies num by 1000.
			int rt=zeroKETA-dt;
			if(rt>=1){
				num*=pow10[rt];
			}
			zeroKETA=dt;
			sumKETA=nsum;
		}
	}
	
	/// <summary>
	/// Reads the fields of an intGALBETIA2. There is no gap limit, so the zeroKETA gap must stay under
	/// 300.
	/// </summary>
	public void plu(intGALBETIA2 p){
		double psmallnum=p.num;
		int ketaSA=p.zeroKETA-zeroKETA;
		if(ketaSA>=0){
			psmallnum*=pow10[ketaSA];
		}else{
			psmallnum/=pow10[-ketaSA];
		}
		num+=psmallnum;
		
		if(sumKETA-zeroKETA<0 || num>=pow10[sumKETA-zeroKETA]){//ケタ数が増えた場合
			int ssum=num!=0? (int)Math.Log10(num)+1:0;
			int nsum=ssum+zeroKETA;
			if(ssum>=activeLimit){//数値が大きすぎるのでケタを削る
				int dt=ssum-activeLimit;
				if(dt>=0){
					num/=pow10[dt];
					zeroKETA+=dt;
				}
			}
			sumKETA=nsum;
		}else if(sumKETA-zeroKETA-1<0 || num<pow10[sumKETA-zeroKETA-1]){//sumKETAケタ数になってないとかんがえられる
			int ssum=num!=0? (int)Math.Log10(num)+1:0;
			int nsum=ssum+zeroKETA;
			//中途半端な数値が出てくる
			int dt=nsum-activeLimit;
			if(dt<0){
				dt=0;
			}
			int rt=zeroKETA-dt;
			if(rt>=1){
				num*=pow10[rt];
			}
			zeroKETA=dt;
			sumKETA=nsum;
		}
	}
	/// <summary>
	/// Takes an intGALBETIA, whose num may hold up to 15 digits.
	/// </summary>
	public void minus(intGALBETIA p){
		double psmallnum=p.num;
		int ketaSA=p.zeroKETA-zeroKETA;
		if(ketaSA>=0){
			psmallnum*=pow10[ketaSA];
		}else{
			psmallnum/=pow10[-ketaSA];
		}
		num-=psmallnum;
		
		// A subtraction that lowers num below its band is handled by the second branch.
		if(sumKETA-zeroKETA<0 || num>=pow10[sumKETA-zeroKETA]){//ケタ数が増えた場合
			int ssum=num!=0? (int)Math.Log10(num)+1:0;
			int nsum=ssum+zeroKETA;
			if(ssum>=activeLimit){//数値が大きすぎるのでケタを削る
				int dt=ssum-activeLimit;
				if(dt>=0){
					num/=pow10[dt];
					zeroKETA+=dt;
				}
			}
			sumKETA=nsum;
		}else if(sumKETA-zeroKETA-1<0 || num<pow10[sumKETA-zeroKETA-1]){//sumKETAケタ数になってないとかんがえられる
			int ssum=num!=0? (int)Math.Log10(num)+1:0;
			int nsum=ssum+zeroKETA;
			//中途半端な数値が出てくる
			int dt=nsum-activeLimit;
			if(dt<0){
				dt=0;
			}
			int rt=zeroKETA-dt;
			if(rt>=1){
				num*=pow10[rt];
			}
			zeroKETA=dt;
			sumKETA=nsum;
		}
	}

	public void kakeru(double m){
		num*=m;
		
		// A factor below 1, e.g. 0.5, can drop num below its band and trigger the shrink branch.
		if(sumKETA-zeroKETA<0 || num>=pow10[sumKETA-zeroKETA]){//ケタ数が増えた場合
			int ssum=num!=0? (int)Math.Log10(num)+1:0;
			int nsum=ssum+zeroKETA;
			if(ssum>=activeLimit){//数値が大きすぎるのでケタを削る
				int dt=ssum-activeLimit;
				if(dt>=0){
					num/=pow10[dt];
					zeroKETA+=dt;
				}
			}
			sumKETA=nsum;
		}else if(sumKETA-zeroKETA-1<0 || num<pow10[sumKETA-zeroKETA-1]){//sumKETAケタ数になってないとかんがえられる
			int ssum=num!=0? (int)Math.Log10(num)+1:0;
			int nsum=ssum+zeroKETA;
			//中途半端な数値が出てくる
			int dt=nsum-activeLimit;
			if(dt<0){
				dt=0;
			}
			int rt=zeroKETA-dt;
			if(rt>=1){
				num*=pow10[rt];
			}
			zeroKETA=dt;
			sumKETA=nsum;
		}
	}
	
	//デバッグ用
	public void trace(double s){
		Debug.Log(Math.Floor(s));
	}
	
	public void trace(double ss,string s){
		Debug.Log(Math.Floor(ss)+s);
	}
	
	public void trace(string s){
		Debug.Log(s);
	}
	
	public void trace(){
		string fullStr=Math.Floor(num)+"";
		for(int i=0;i<zeroKETA;i++){
			fullStr+="0";
		}
		
		trace(num+" zero:"+zeroKETA+" sum:"+sumKETA+"| R:"+fullStr);
	}
	
	public string gettrace(){
		string fullStr=Math.Floor(num)+"";
		for(int i=0;i<zeroKETA;i++){
			fullStr+="0";
		}
		
		return num+" zero:"+zeroKETA+" sum:"+sumKETA+"| R:"+fullStr;
	}
	
	public void traceR(){
		string fullStr=Math.Floor(num)+"";
		for(int i=0;i<zeroKETA;i++){
			fullStr+="0";
		}
		trace(fullStr);
	}
	
	/// <summary>
	/// Builds floor(num) and then zeroKETA zeros, so any fraction of num is dropped; e.g. 12.7 with
	/// zeroKETA 2 gives 1200.
	/// </summary>
	public string gettraceR(){
		string fullStr=Math.Floor(num)+"";
		for(int i=0;i<zeroKETA;i++){
			fullStr+="0";
		}
		return fullStr;
	}
}
