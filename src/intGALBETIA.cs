/*
 * Represents a large count as num times 10^zeroKETA, keeping at most 15 significant digits in the
 * double num. set loads a plain double. plu, minus and kakeru align operands by their zeroKETA
 * gap, compute, then renormalize: they divide digits past 15 into zeroKETA, or multiply held-back
 * zeros into num once it shrinks. The trace methods print the value for debugging.
 */
using UnityEngine;
using System;

//以前のバージョンで計算スピードは問題ない。RとSUMを扱うタイミングが多すぎて変動が激しく遅くなることがあるようだ。この方法では大きな足し算はできない

public class intGALBETIA
{
	public intGALBETIA ()
	{
	}
	
	int activeLimit = 15; //計算・保存しているintのアクティブ桁の上限
	/// <summary>
	/// An operand whose zero count is more than 50 below this one's is dropped, as adding it would
	/// change nothing; one more than 50 above takes this value's place.
	/// </summary>
	int keisanLimit = 50;
	
	/// <summary>
	/// Shared table of 10^0 through 10^299; every exponent used as an index, zeroKETA and operand
	/// gaps included, has to stay below 300.
	/// </summary>
	public static double[] pow10=setpow10();
	public static double[] setpow10(){
		double[] tt=new double[300];
		tt[0]=1;
		for(int i=1;i<tt.Length;i++){
			tt[i]=tt[i-1]*10;
		}
		return tt;
	}
	
	public double num;//たまに負が出る
	public int zeroKETA;//実際に入っているケタに対しどれけすべきか

	/// <summary>
	/// Example: set(1.23e20) counts 21 digits, so zeroKETA becomes 6 and num 1.23e14.
	/// </summary>
	public void set(double p){
		num=p;
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		
		zeroKETA=0;
		int nn=sumKETA-activeLimit;
		if(nn>0){
			zeroKETA=nn;
			num/=pow10[zeroKETA];
		}
	}
	
	public void plu(double p){
		// Guards the pow10 lookup below, which only has indices up to 299; the addition is then
		// skipped.
		if(zeroKETA>=300){
			return;
		}
		// Expresses p in the same units as num, so a p smaller than 10^zeroKETA adds only a
		// fraction.
		p/=pow10[zeroKETA];
		num+=p;
		
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		int rawSUM=sumKETA+zeroKETA;
		
		if(sumKETA>=activeLimit){//数値が大きすぎるのでケタを削る
			int dt=sumKETA-activeLimit;
			if(dt>=0){
				num/=pow10[dt];
				zeroKETA+=dt;
			}
		}else if(zeroKETA>0){//数値が小さい場合、0ケタをけずる
			int dt=rawSUM-activeLimit;
			if(dt<0){
				dt=0;
			}
			int rt=zeroKETA-dt;
			if(rt>0){
				num*=pow10[rt];
			}
			zeroKETA-=rt;
		}
		
		// A zero result carries no exponent, so later alignments start from 0.
		if(num==0)zeroKETA=0;
	}
	
	public void plu(intGALBETIA p){
		double psmallnum=p.num;
		// Positive when p's exponent is larger: p.num is then multiplied up to this value's units,
		// otherwise divided down.
		int ketaSA=p.zeroKETA-zeroKETA;
		if(ketaSA>=0){
			if(ketaSA>keisanLimit){//this is negligible beside p, so the sum is p
				num=p.num;
				zeroKETA=p.zeroKETA;
				return;
			}else{
				psmallnum*=pow10[ketaSA];
			}
		}else{
			if(ketaSA<-keisanLimit){
				return;
			}else{
				psmallnum/=pow10[-ketaSA];
			}
		}
		num+=psmallnum;
		
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		int rawSUM=sumKETA+zeroKETA;
		
		if(sumKETA>=activeLimit){//数値が大きすぎるのでケタを削る
			int dt=sumKETA-activeLimit;
			if(dt>=0){
				num/=pow10[dt];
				zeroKETA+=dt;
			}
		}else if(zeroKETA>0){//数値が小さい場合、0ケタをけずる
			int dt=rawSUM-activeLimit;
			if(dt<0){
				dt=0;
			}
			int rt=zeroKETA-dt;
			if(rt>0){
				num*=pow10[rt];
			}
			zeroKETA-=rt;
		}
		
		if(num==0)zeroKETA=0;
	}
	public void minus(intGALBETIA p){
		double psmallnum=p.num;
		int ketaSA=p.zeroKETA-zeroKETA;
		if(ketaSA>=0){
			if(ketaSA>keisanLimit){//this is negligible beside p, so the difference is -p
				num=-p.num;
				zeroKETA=p.zeroKETA;
				return;
			}else{
				psmallnum*=pow10[ketaSA];
			}
		}else{
			if(ketaSA<-keisanLimit){
				return;
			}else{
				psmallnum/=pow10[-ketaSA];
			}
		}
		num-=psmallnum;
		
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		int rawSUM=sumKETA+zeroKETA;
		
		if(sumKETA>=activeLimit){//数値が大きすぎるのでケタを削る
			int dt=sumKETA-activeLimit;
			if(dt>=0){
				num/=pow10[dt];
				zeroKETA+=dt;
			}
		}else if(zeroKETA>0){//数値が小さい場合、0ケタをけずる
			int dt=rawSUM-activeLimit;
			if(dt<0){
				dt=0;
			}
			int rt=zeroKETA-dt;
			if(rt>0){
				num*=pow10[rt];
			}
			zeroKETA-=rt;
		}
		
		
		
		if(num==0)zeroKETA=0;
	}

	/// <summary>
	/// Only num is scaled; the renormalization below moves any change in digit count into zeroKETA.
	/// </summary>
	public void kakeru(double m){
		num*=m;
		
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		int rawSUM=sumKETA+zeroKETA;
		
		if(sumKETA>=activeLimit){//数値が大きすぎるのでケタを削る
			int dt=sumKETA-activeLimit;
			if(dt>=0){
				num/=pow10[dt];
				zeroKETA+=dt;
			}
		}else if(zeroKETA>0){//数値が小さい場合、0ケタをけずる
			int dt=rawSUM-activeLimit;
			if(dt<0){
				dt=0;
			}
			int rt=zeroKETA-dt;
			if(rt>0){
				num*=pow10[rt];
			}
			zeroKETA-=rt;
		}
		
		if(num==0)zeroKETA=0;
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
		
		trace(num+" zero:"+zeroKETA+"| R:"+fullStr);
	}
	
	public string gettrace(){
		string fullStr=Math.Floor(num)+"";
		for(int i=0;i<zeroKETA;i++){
			fullStr+="0";
		}
		
		return num+" zero:"+zeroKETA+"| R:"+fullStr;
	}
	
	public void traceR(){
		string fullStr=Math.Floor(num)+"";
		for(int i=0;i<zeroKETA;i++){
			fullStr+="0";
		}
		trace(fullStr);
	}
	
	/// <summary>
	/// Writes floor(num) followed by zeroKETA zeros, e.g. num 123.4 with zeroKETA 3 gives 123000.
	/// </summary>
	public string gettraceR(){
		string fullStr=Math.Floor(num)+"";
		for(int i=0;i<zeroKETA;i++){
			fullStr+="0";
		}
		return fullStr;
	}
}
