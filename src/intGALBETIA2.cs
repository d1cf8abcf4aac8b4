/*
 * Stores a large count as num times 10^zeroKETA with at most 15 significant digits in num. It also
 * keeps sumKETA, the total digit count, current after each call. The arithmetic methods align
 * exponents, compute, return early on a zero result, then renormalize as set does and refresh
 * sumKETA. save and load round-trip the three fields as a double array through ES2Load. getMinus
 * and bigensyou_bizousyou both work in one static scratch instance, so their results share
 * storage.
 */
using UnityEngine;
using System;

//以前のバージョンで計算スピードは問題ない。RとSUMを扱うタイミングが多すぎて変動が激しく遅くなることがあるようだ。この方法では大きな足し算はできない

public class intGALBETIA2
{
	public intGALBETIA2 ()
	{
	}
	
	private const int activeLimit=15;//計算・保存しているintのアクティブ桁の上限
	private const int keisanLimit=50;
	
	public double num;//たまに負が出る
	public int zeroKETA;//実際に入っているケタに対しどれけすべきか
	public int sumKETA;
	
	public static double[] pow10=setpow10();
	public static double[] setpow10(){
		double[] tt=new double[300];
		tt[0]=1;
		for(int i=1;i<300;i++){
			tt[i]=tt[i-1]*10;
		}
		return tt;
	}
	
	public void save(string key){
		// Field order num, zeroKETA, sumKETA must match the indices read back in load.
		double[] et=new double[]{num,zeroKETA,sumKETA};
		ES2Load.Save(et,key);
	}
	
	public void load(string key){
		// zeroKETA and sumKETA come back as doubles and are truncated to int.
		double[] et=ES2Load.LoadDoubleArray(3,key);
		num=et[0];
		zeroKETA=(int)et[1];
		sumKETA=(int)et[2];
	}
	
	public void set(intGALBETIA2 p){
		num=p.num;
		zeroKETA=p.zeroKETA;
		sumKETA=p.sumKETA;
	}

	public void set(double p){
		num=p;
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		
		zeroKETA=0;
		int nn=sumKETA-activeLimit;
		if(nn>0){
			zeroKETA=nn;
			num/=pow10[zeroKETA];
		}
		// The local sumKETA hides the field; it counted p's digits before the division, so it is
		// already the total digit count.
		this.sumKETA=sumKETA;
	}
	
	public void plu(double p){
		if(zeroKETA>=300){
			return;
		}
		p/=pow10[zeroKETA];
		num+=p;
		
		// Zero is stored with both counts at 0 and skips renormalization.
		if(num==0){
			zeroKETA=0;
			this.sumKETA=0;
			return;
		}
		
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		
		if(sumKETA>=activeLimit){//数値が大きすぎるのでケタを削る
			int dt=sumKETA-activeLimit;
			// dt is acted on only when positive; a num of exactly 15 digits is left as is.
			if(dt>0){
				num/=pow10[dt];
				zeroKETA+=dt;
				sumKETA-=dt;
			}
		}else if(zeroKETA>0){//数値が小さい場合、0ケタをけずる
			int dt=sumKETA+zeroKETA-activeLimit;
			if(dt<0){
				dt=0;
			}
			int rt=zeroKETA-dt;
			if(rt>0){
				num*=pow10[rt];
				zeroKETA-=rt;
				sumKETA+=rt;
			}
			
		}
		// The local now counts num's digits after the shift, so adding zeroKETA gives the total;
		// e.g. num 5e14 with zeroKETA 4 is 19 digits.
		this.sumKETA=sumKETA+zeroKETA;
	}
	
	public void plu(intGALBETIA2 p){
		double psmallnum=p.num;
		int ketaSA=p.zeroKETA-zeroKETA;
		if(ketaSA>=0){
			if(ketaSA>keisanLimit){//this is negligible beside p, so the sum is p
				set(p);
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
			this.sumKETA=0;
			return;
		}
		
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		
		if(sumKETA>=activeLimit){//数値が大きすぎるのでケタを削る
			int dt=sumKETA-activeLimit;
			if(dt>0){
				num/=pow10[dt];
				zeroKETA+=dt;
				sumKETA-=dt;
			}
		}else if(zeroKETA>0){//数値が小さい場合、0ケタをけずる
			int dt=sumKETA+zeroKETA-activeLimit;
			if(dt<0){
				dt=0;
			}
			int rt=zeroKETA-dt;
			if(rt>0){
				num*=pow10[rt];
				zeroKETA-=rt;
				sumKETA+=rt;
			}
		}
		
		this.sumKETA=sumKETA+zeroKETA;
	}
	public void minus(intGALBETIA2 p){
		double psmallnum=p.num;
		int ketaSA=p.zeroKETA-zeroKETA;
		if(ketaSA>=0){
			if(ketaSA>keisanLimit){//this is negligible beside p, so the difference is -p
				set(p);
				// set has copied p, so negating num gives -p in p's scale.
				num=-num;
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
			this.sumKETA=0;
			return;
		}
		
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		
		if(sumKETA>=activeLimit){//数値が大きすぎるのでケタを削る
			int dt=sumKETA-activeLimit;
			if(dt>0){
				num/=pow10[dt];
				zeroKETA+=dt;
				sumKETA-=dt;
			}
		}else if(zeroKETA>0){//数値が小さい場合、0ケタをけずる
			int dt=sumKETA+zeroKETA-activeLimit;
			if(dt<0){
				dt=0;
			}
			int rt=zeroKETA-dt;
			if(rt>0){
				num*=pow10[rt];
				zeroKETA-=rt;
				sumKETA+=rt;
			}
		}
		
		this.sumKETA=sumKETA+zeroKETA;
	}
	
	public void kakeru(double m){
		num*=m;
		
		if(num==0){
			zeroKETA=0;
			this.sumKETA=0;
			return;
		}
		
		int sumKETA=num!=0? (int)Math.Log10(num)+1:0;
		
		if(sumKETA>=activeLimit){//数値が大きすぎるのでケタを削る
			int dt=sumKETA-activeLimit;
			if(dt>0){
				num/=pow10[dt];
				zeroKETA+=dt;
				sumKETA-=dt;
			}
		}else if(zeroKETA>0){//数値が小さい場合、0ケタをけずる
			int dt=sumKETA+zeroKETA-activeLimit;
			if(dt<0){
				dt=0;
			}
			int rt=zeroKETA-dt;
			if(rt>0){
				num*=pow10[rt];
				zeroKETA-=rt;
				sumKETA+=rt;
			}
		}
		
		this.sumKETA=sumKETA+zeroKETA;
	}
	
	private static intGALBETIA2 tempGALBETIA=new intGALBETIA2();
	
	/// <summary>
	/// Returns the shared tempGALBETIA, so a caller must copy it before the next call.
	/// </summary>
	public static intGALBETIA2 getMinus(intGALBETIA2 p1,intGALBETIA2 p2){
		tempGALBETIA.set(p1);
		tempGALBETIA.minus(p2);
		return tempGALBETIA;
	}
	
	/// <summary>
	/// Computes this -= (this - p) * bai + plusNum; e.g. this 100, p 40, bai 0.1 and plusNum 1 give
	/// a step of 7 and leave 93. It overwrites tempGALBETIA, so a value returned by getMinus is
	/// changed by this call.
	/// </summary>
	public void bigensyou_bizousyou(intGALBETIA2 p,double bai,double plusNum){
		tempGALBETIA.set(this);
		tempGALBETIA.minus(p);
		tempGALBETIA.kakeru(bai);
		tempGALBETIA.plu(plusNum);
		this.minus(tempGALBETIA);
	}
	
	public double getD(){
		// A value of 307 digits or more gives -1 as a marker instead of a converted double.
		if(sumKETA>=307){
			return -1;
		}
		return num*pow10[zeroKETA];
		
	}
	
	/// <summary>
	/// Returns 1, -1 or 0 like a comparer, ordering by total digit count first. For positive values
	/// normalized by set and the arithmetic methods, an equal sumKETA implies an equal zeroKETA, so
	/// the nums compare directly.
	/// </summary>
	public int isMyBig(intGALBETIA2 t){
		if(sumKETA>t.sumKETA){
			return 1;
		}else if(sumKETA<t.sumKETA){
			return -1;
		}else{
			if(num>t.num){
				return 1;
			}else if(num<t.num){
				return -1;
			}else{
				return 0;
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
		// Unlike the other trace methods, the R: part shows getD, so it reads -1 for very large
		// values.
		return num+" zero:"+zeroKETA+"| R:"+getD();
	}
	
	public void traceR(){
		string fullStr=Math.Floor(num)+"";
		for(int i=0;i<zeroKETA;i++){
			fullStr+="0";
		}
		trace(fullStr);
	}
	
	public string gettraceR(){
		string fullStr=Math.Floor(num)+"";
		for(int i=0;i<zeroKETA;i++){
			fullStr+="0";
		}
		return fullStr;
	}
}
