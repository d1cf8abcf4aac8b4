/*
 * Represents a large count as num times 10^zeroKETA with at most 15 significant digits in num,
 * storing no digit total. set loads a double. plu, minus and kakeru compute, reset a zero result
 * to exponent 0, then renormalize; the intGALBETIA4 overloads first align by the zeroKETA gap and
 * ignore operands more than 50 places apart. Overflowing digits are divided out into zeroKETA;
 * when num shrinks, zeros are multiplied back until it has 15 digits or zeroKETA is used up.
 */
using UnityEngine;
using System;

//以前のバージョンで計算スピードは問題ない。RとSUMを扱うタイミングが多すぎて変動が激しく遅くなることがあるようだ。この方法では大きな足し算はできない

public class intGALBETIA4
{
	public intGALBETIA4 ()
	{
	}
	
	private const int activeLimit=15;//計算・保存しているintのアクティブ桁の上限
	private const int keisanLimit=50;
	
	
	public double num;//たまに負が出る
	public int zeroKETA;//実際に入っているケタに対しどれけすべきか
	
	public static double[] pow10=setpow10();
	public static double[] setpow10(){
		double[] tt=new double[300];
		tt[0]=1;
		for(int i=1;i<300;i++){
			tt[i]=tt[i-1]*10;
		}
		return tt;
	}

	/// <summary>
	/// Example: set(4.2e17) counts 18 digits, keeps 3 in zeroKETA and leaves num 4.2e14.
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
		// pow10 stops at index 299, so at that scale p is dropped.
		if(zeroKETA>=300){
			return;
		}
		p/=pow10[zeroKETA];
		num+=p;
		
		// A zero result returns before the digit count and the shrink step.
		if(num==0){
			zeroKETA=0;
			return;
		}
		
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		
		if(sumKETA>=activeLimit){//数値が大きすぎるのでケタを削る
			int dt=sumKETA-activeLimit;
			// With exactly 15 digits dt is 0 and nothing moves.
			if(dt>0){
				num/=pow10[dt];
				zeroKETA+=dt;
			}
		}else if(zeroKETA>0){//数値が小さい場合、0ケタをけずる
			int rt=zeroKETA;
			// dt is how far the total digit count exceeds 15; e.g. num 5e12 (13 digits) with
			// zeroKETA 1 gives dt -1, so all of zeroKETA is restored: num 5e13, zeroKETA 0.
			int dt=sumKETA+rt-activeLimit;
			if(dt>=0){
				// Keeps dt zeros and moves the rest into num; e.g. 13 digits with zeroKETA 4 gives
				// dt 2 and rt2 2, so num is multiplied by 100.
				int rt2=rt-dt;
				if(rt2>0){
					num*=pow10[rt2];
					zeroKETA-=rt2;
				}
			}else{
				num*=pow10[rt];
				zeroKETA=0;
			}
			
		}
	}
	
	public void plu(intGALBETIA4 p){
		double psmallnum=p.num;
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
		
		if(num==0){
			zeroKETA=0;
			return;
		}
		
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		
		if(sumKETA>=activeLimit){//数値が大きすぎるのでケタを削る
			int dt=sumKETA-activeLimit;
			if(dt>0){
				num/=pow10[dt];
				zeroKETA+=dt;
			}
		}else if(zeroKETA>0){//数値が小さい場合、0ケタをけずる
			int rt=zeroKETA;
			int dt=sumKETA+rt-activeLimit;
			if(dt>=0){
				int rt2=rt-dt;
				if(rt2>0){
					num*=pow10[rt2];
					zeroKETA-=rt2;
				}
			}else{
				num*=pow10[rt];
				zeroKETA=0;
			}
		}
		
	}
	public void minus(intGALBETIA4 p){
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
		
		if(num==0){
			zeroKETA=0;
			return;
		}
		
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		
		if(sumKETA>=activeLimit){//数値が大きすぎるのでケタを削る
			int dt=sumKETA-activeLimit;
			if(dt>0){
				num/=pow10[dt];
				zeroKETA+=dt;
			}
		}else if(zeroKETA>0){//数値が小さい場合、0ケタをけずる
			int rt=zeroKETA;
			int dt=sumKETA+rt-activeLimit;
			if(dt>=0){
				int rt2=rt-dt;
				if(rt2>0){
					num*=pow10[rt2];
					zeroKETA-=rt2;
				}
			}else{
				num*=pow10[rt];
				zeroKETA=0;
			}
		}
		
		
	}

	public void kakeru(double m){
		// The factor applies to num only; zeroKETA absorbs any change in digit count through the
		// steps below.
		num*=m;
		
		if(num==0){
			zeroKETA=0;
			return;
		}
		
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		
		if(sumKETA>=activeLimit){//数値が大きすぎるのでケタを削る
			int dt=sumKETA-activeLimit;
			if(dt>0){
				num/=pow10[dt];
				zeroKETA+=dt;
			}
		}else if(zeroKETA>0){//数値が小さい場合、0ケタをけずる
			int rt=zeroKETA;
			int dt=sumKETA+rt-activeLimit;
			if(dt>=0){
				int rt2=rt-dt;
				if(rt2>0){
					num*=pow10[rt2];
					zeroKETA-=rt2;
				}
			}else{
				num*=pow10[rt];
				zeroKETA=0;
			}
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
	/// Gives an approximate decimal rendering: floor(num) followed by zeroKETA zeros.
	/// </summary>
	public string gettraceR(){
		string fullStr=Math.Floor(num)+"";
		for(int i=0;i<zeroKETA;i++){
			fullStr+="0";
		}
		return fullStr;
	}
}
