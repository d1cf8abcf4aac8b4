/*
 * Stores a large number as num times 10 to the power zeroKETA, keeping at most 16 integer digits
 * in the double num and counting the removed trailing zeros in zeroKETA, with sumKETA as the total
 * digit count. set splits a plain double into this form. plu, mainasu and the kakeru methods
 * change the instance in place and then renormalize, moving digits between num and zeroKETA so the
 * form holds again. Shared static scratch instances back getGALBETIA, getKakeru, the
 * double-argument operators and isMyBig(double), so what they hold is valid only until the next
 * such call. Values are persisted through ES2Load as the three-element array [num, zeroKETA,
 * sumKETA].
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BigDoubleGALBETIA
{


    //10 制限を超えるごと確認して代入するのは処理速度に関わるからね。
    private const int activeLimit = 16;//本編では基本3桁だけを使用　大きすぎると誤差が発生するため
    /// <summary>
    /// Largest zeroKETA gap that plu and mainasu will align. Past it the smaller operand cannot
    /// change a 16-digit num, and the bound keeps the pow10 index below the table's 300 entries.
    /// </summary>
    private const int keisanLimit = 290;//290=304ぐらいがMaxValueだからね。280ぐらいでやるべき。keisanLimitは実質、倍精度浮動小数点の上ぎりぎりまで計算が可能である範囲
                                        //連続する計算のない時に調整する。if(t.Zero-Zero>290)return;
    public static double[] pow10 = setpow10();
    /// <summary>
    /// Leading digits of the value, with its sign; after renormalizing its magnitude stays below
    /// 10^16.
    /// </summary>
    public double num;
    /// <summary>
    /// Power of ten that num is scaled by; the value is num * 10^zeroKETA.
    /// </summary>
    public int zeroKETA;
    /// <summary>
    /// Digits of num plus zeroKETA, so 1.5e20 gives 21.
    /// </summary>
    public int sumKETA;
    /// <summary>
    /// Reused by save and getSaveArray, so an array returned by getSaveArray changes at the next
    /// call to either.
    /// </summary>
    double[] saveDoubleArray = new double[3];
    public BigDoubleGALBETIA(double p = 0) { set(p); }
    public BigDoubleGALBETIA(BigDoubleGALBETIA p) { set(p); }
    public static double[] setpow10()
    {
        double[] d = new double[300];
        d[0] = 1;
        for (int i = 1; i < d.Length; i++) d[i] = d[i - 1] * 10;
        return d;
    }

    /// <summary>
    /// Builds the key from ES2VarFennozo.headname, the file id and the tag in the same format
    /// loadTag uses, so the two address the same entry.
    /// </summary>
    public void saveTag(int fileID, string key)
    {
        key = ES2VarFennozo.headname + fileID + "?tag=" + key;
        save(key);
    }
    public void save(string key)
    {
        // This [num, zeroKETA, sumKETA] layout is the one load and setSaveArray read back; the
        // integer counts are stored as doubles.
        saveDoubleArray[0] = num;
        saveDoubleArray[1] = zeroKETA;
        saveDoubleArray[2] = sumKETA;
        ES2Load.Save<double>(saveDoubleArray, key);
    }
    public double[] getSaveArray()
    {
        saveDoubleArray[0] = num;
        saveDoubleArray[1] = zeroKETA;
        saveDoubleArray[2] = sumKETA;
        return saveDoubleArray;
    }
    /// <summary>
    /// Fills the caller's array, or a new one when null, so the result is not shared the way
    /// getSaveArray's is; a passed array needs at least 3 slots.
    /// </summary>
    public double[] GetDoubleA(double[] a)
    {
        if (a == null) a = new double[3];
        a[0] = num;
        a[1] = zeroKETA;
        a[2] = sumKETA;
        return a;
    }
    public void loadTag(int fileID, string key)
    {
        key = ES2VarFennozo.headname + fileID + "?tag=" + key;
        load(key);
    }
    /// <summary>
    /// Leaves all fields unchanged when ES2Load.fileCheck reports no entry for the key.
    /// </summary>
    public void load(string key)
    {
        if (ES2Load.fileCheck(key))
        {
            var aa = ES2Load.LoadDoubleArray(3, key);
            num = aa[0];
            zeroKETA = (int)aa[1];
            sumKETA = (int)aa[2];
            // An infinite stored num goes back through set, which clamps it to double.MaxValue or
            // MinValue and recomputes both counts.
            if (double.IsInfinity(num)) set(num);//エラー回避のためにここまで存在してる。
        }
    }
    /// <summary>
    /// Adds the three fields together, which is not the represented value.
    /// </summary>
    public double getMonitorData()
    {
        return num + zeroKETA + sumKETA;
    }
    /// <summary>
    /// True when any of the three fields is non-zero.
    /// </summary>
    public bool getDataON()
    {
        if (zeroKETA + sumKETA != 0) return true;
        if (num != 0) return true;
        return false;
    }
    public void setSaveArray(double[] saveArray)
    {
        // Expects the layout written by save; a different length is logged and the reads still go
        // ahead.
        if (saveArray.Length != 3) { Debug.LogError("NotSaveArray"); }
        num = saveArray[0];
        zeroKETA = (int)saveArray[1];
        sumKETA = (int)saveArray[2];
    }
    /// <summary>
    /// One shared scratch instance, so the result of getGALBETIA is overwritten by the next call
    /// that uses temp, including plu(double) and the operators.
    /// </summary>
    private static BigDoubleGALBETIA temp = new BigDoubleGALBETIA(0);
    public static BigDoubleGALBETIA getGALBETIA(double p) { temp.set(p); return temp; }
    public BigDoubleGALBETIA set(double[] doubleA)
    {
        num = doubleA[0];
        zeroKETA = (int)doubleA[1];
        sumKETA = (int)doubleA[2];
        return this;
    }

    public BigDoubleGALBETIA set(BigDoubleGALBETIA p)
    {
        num = p.num;
        zeroKETA = p.zeroKETA;
        sumKETA = p.sumKETA;
        return this;
    }
    /// <summary>
    /// Splits a double into num and zeroKETA. For 1.5e20, Log10 is 20.17, so k = 21, z = 5, num =
    /// 1.5e15, zeroKETA = 5 and sumKETA = 21; values with 16 or fewer digits stay whole with
    /// zeroKETA 0.
    /// </summary>
    public BigDoubleGALBETIA set(double p)
    {
        num = p;


        // NaN becomes 0 and the infinities become the largest finite doubles, so Log10 below gets
        // a finite input.
        if (double.IsNaN(num))
        {
            num = 0;
            Debug.Log("エラー");
        }
        else if (double.IsInfinity(p))
        {
            Debug.Log("エラー");
            if (double.IsPositiveInfinity(p))
                num = double.MaxValue;
            else if (double.IsNegativeInfinity(p))
                num = double.MinValue;
        }

        // Digit count of the integer part, taken from Log10 of the absolute value; zero is handled
        // apart because Log10(0) is negative infinity.
        int k = num != 0 ? (int)Math.Log10(num * ((num < 0) ? -1 : 1)) + 1 : 0;

        int z = k - activeLimit;
        zeroKETA = 0;
        if (z > 0)
        {
            zeroKETA = z;
            num = num / pow10[zeroKETA];
        }
        sumKETA = k;
        return this;
    }
    public static BigDoubleGALBETIA operator+(BigDoubleGALBETIA z, double p)
    {
        // Each operator returns a new object, so a kept result is not changed by a later operation
        // and an operand that is an earlier result is read as it is.
        return new BigDoubleGALBETIA(z).plu(temp.set(p));
    }
    public static BigDoubleGALBETIA operator +(BigDoubleGALBETIA z, BigDoubleGALBETIA p)
    {
        return new BigDoubleGALBETIA(z).plu(p);
    }


    public BigDoubleGALBETIA plu(double p)
    {
        return plu(temp.set(p));
    }
    /// <summary>
    /// Adds p in place by rescaling p's num to this zeroKETA, adding, and renormalizing. For
    /// example, 1.5e15 with zeroKETA 5 plus 3e15 with zeroKETA 1 gives KETA = -4, so 3e11 is added,
    /// num becomes 1.5003e15 and sumKETA becomes 21.
    /// </summary>
    public BigDoubleGALBETIA plu(BigDoubleGALBETIA p)
    {
        //zeroKETA > 0 なら "中身が削られた"
        double targetNum = p.num;
        //対象の桁数 と 自分の桁数　の差
        int KETA = p.zeroKETA - zeroKETA;
        //これが＋なら、対象の桁数のほうが高い = 対象の0を復元　する必要がある
        if (KETA > 0)
        {
            // When p is more than keisanLimit digits larger, this value cannot affect the sum, so
            // the result is just p.
            if (KETA > keisanLimit) { set(p); return this; }
            targetNum *= pow10[KETA];
        }
        else if (KETA < 0)
        {
            // When p is that much smaller it cannot change num, so this is returned unchanged.
            if (KETA < -keisanLimit)
                return this;

            targetNum /= pow10[-KETA];
        }


        num += targetNum;
        // A zero sum resets both counts, which also keeps Log10 below from receiving 0.
        if (num == 0)
        {
            sumKETA = zeroKETA = 0;
            return this;
        }
        int keta = (int)Math.Log10(num * ((num < 0) ? -1 : 1)) + 1;
        // With too many digits, the excess moves into zeroKETA so that num keeps 16.
        if (keta >= activeLimit)
        {//3桁より大きいいなら、削る。
            int notketa = keta - activeLimit;
            if (notketa > 0)
            {
                num = num / pow10[notketa];
                zeroKETA += notketa;
                keta -= notketa;
            }
        }
        else if (zeroKETA > 0)
        {//桁数が足りないのに、zeroKETAがあるなら0詰めする
            // With too few digits while zeros are removed, zeros move back into num until it has
            // 16 digits or zeroKETA reaches 0. For example, num 1e3 (keta 4) with zeroKETA 5 gives
            // dai 0 and delNum 5, so num = 1e8 and zeroKETA = 0.
            int dai = keta + zeroKETA - activeLimit;
            if (dai < 0) dai = 0;
            int delNum = zeroKETA - dai;
            if (delNum > 0)
            {
                num *= pow10[delNum];
                zeroKETA -= delNum;
                keta += delNum;
            }
        }
        // Recomputed after either branch so that sumKETA matches the new num and zeroKETA.
        sumKETA = keta + zeroKETA;
        return this;
    }

    public static BigDoubleGALBETIA operator- (BigDoubleGALBETIA z, double p)
    {
        return new BigDoubleGALBETIA(z).mainasu(temp.set(p));
    }
    public static BigDoubleGALBETIA operator -(BigDoubleGALBETIA z, BigDoubleGALBETIA p)
    {
        return new BigDoubleGALBETIA(z).mainasu(p);
    }

    public BigDoubleGALBETIA mainasu(double p)
    {
        return mainasu(temp.set(p));
    }
    /// <summary>
    /// Follows the same steps as plu, but subtracts the rescaled p; the alignment limits and
    /// renormalizing rules are identical.
    /// </summary>
    public BigDoubleGALBETIA mainasu(BigDoubleGALBETIA p)
    {
        //zeroKETA > 0 なら "中身が削られた"
        double targetNum = p.num;
        //対象の桁数 と 自分の桁数　の差
        int KETA = p.zeroKETA - zeroKETA;
        //これが＋なら、対象の桁数のほうが高い　= 対象の0を復元　する必要がある
        if (KETA > 0)
        {
            // When p dwarfs this value the difference is -p, so p is copied and its num is
            // negated.
            if (KETA > keisanLimit) { set(p); num = -num; return this; }

            targetNum *= pow10[KETA];
        }
        else if (KETA < 0)
        {
            if (KETA < -keisanLimit) return this;
            targetNum /= pow10[-KETA];
        }

        num -= targetNum;

        if (num == 0)
        {
            sumKETA = zeroKETA = 0;
            return this;
        }
        int keta = (int)Math.Log10(num * ((num < 0) ? -1 : 1)) + 1;
        if (keta >= activeLimit)
        {
            int notketa = keta - activeLimit;
            if (notketa > 0)
            {
                num = num / pow10[notketa];
                zeroKETA += notketa;
                keta -= notketa;
            }
        }
        else if (zeroKETA > 0)
        {
            int dai = keta + zeroKETA - activeLimit;
            if (dai < 0) dai = 0;
            int delNum = zeroKETA - dai;
            if (delNum > 0)
            {
                num *= pow10[delNum];
                zeroKETA -= delNum;
                keta += delNum;
            }
        }
        sumKETA = keta + zeroKETA;
        return this;
    }


    public static BigDoubleGALBETIA operator *(BigDoubleGALBETIA z, double p)
    {
        return new BigDoubleGALBETIA(z).kakeru(p);
    }

    /// <summary>
    /// Multiplies num in place and renormalizes with the same rules as plu; zeroKETA changes only
    /// through that renormalizing.
    /// </summary>
    public BigDoubleGALBETIA kakeru(double m)
    {
        num *= m;
        if (num == 0)
        {
            sumKETA = zeroKETA = 0;
            return this;
        }
        //正の数は正　負の数は負で重複がないのでこれでだめではない。kunrenExplaim5参照
        int keta = (int)Math.Log10(num * ((num < 0) ? -1 : 1)) + 1;

        if (keta >= activeLimit)
        {
            int notketa = keta - activeLimit;
            if (notketa > 0)
            {
                num /= pow10[notketa];
                zeroKETA += notketa;
                keta -= notketa;
            }
        }
        else if (zeroKETA > 0)
        {
            int dai = keta + zeroKETA - activeLimit;
            if (dai < 0) dai = 0;

            int delNum = zeroKETA - dai;
            if (delNum > 0)
            {
                num *= pow10[delNum];
                zeroKETA -= delNum;
                keta += delNum;
            }
        }

        sumKETA = keta + zeroKETA;
        return this;
    }
    /// <summary>
    /// Multiplies the nums and adds the zero counts, since 10^a * 10^b = 10^(a+b), then
    /// renormalizes. For example, 1e15 (zeroKETA 5) times 2e15 (zeroKETA 3) gives num 2e30 and
    /// zeroKETA 8; after 15 digits move out, num = 2e15, zeroKETA = 23 and sumKETA = 39.
    /// </summary>
    public BigDoubleGALBETIA kakeru(BigDoubleGALBETIA m)
    {
        num *= m.num;
        zeroKETA += m.zeroKETA;

        if (num == 0)
        {
            sumKETA = zeroKETA = 0;
            return this;
        }
        //正の数は正　負の数は負で重複がないのでこれでだめではない。kunrenExplaim5参照
        int keta = (int)Math.Log10(num * ((num < 0) ? -1 : 1)) + 1;

        if (keta >= activeLimit)
        {
            int notketa = keta - activeLimit;
            if (notketa > 0)
            {
                num = num / pow10[notketa];
                zeroKETA += notketa;
                keta -= notketa;
            }
        }
        else if (zeroKETA > 0)
        {
            int dai = keta + zeroKETA - activeLimit;
            if (dai < 0) dai = 0;

            int delNum = zeroKETA - dai;
            if (delNum > 0)
            {
                num *= pow10[delNum];
                zeroKETA -= delNum;
                keta += delNum;
            }
        }

        sumKETA = keta + zeroKETA;
        return this;
    }

    /// <summary>
    /// When more than del0 zeros are removed, the value is divided by 10^del0 by lowering both
    /// counts, and m is not used; otherwise the call becomes kakeru(m).
    /// </summary>
    public BigDoubleGALBETIA kakeruWaru10(int del0, double m)
    {
        if (zeroKETA > del0)
        {
            zeroKETA -= del0;
            sumKETA -= del0;
        }
        else
            return kakeru(m);
        return this;
    }
    static BigDoubleGALBETIA tempGALBETIA = new BigDoubleGALBETIA(0);
    /// <summary>
    /// Returns the shared tempGALBETIA holding this value times m. This instance is untouched, and
    /// the result is overwritten by the next getKakeru call.
    /// </summary>
    public BigDoubleGALBETIA getKakeru(double m)
    {
        tempGALBETIA.set(this);
        tempGALBETIA.kakeru(m);
        return tempGALBETIA;
    }
    /// <summary>
    /// Returns the ratio t / tm. A non-positive t against a positive tm gives 0. A t with 5 or more
    /// fewer digits gives 0.00001 and exactly 4 fewer gives 0.0001; 4 more gives 100 and 5 or more
    /// gives 1000. Otherwise both are aligned and divided as doubles.
    /// </summary>
    public static double GetWariai(BigDoubleGALBETIA t, BigDoubleGALBETIA tm)
    {
        int tuketa = t.sumKETA;
        int tmxketa = tm.sumKETA;
        if (t.num <= 0 && tm.num > 0) return 0;//どうしてもサイズが合わないのなら 比を計算する方法だと、代用の物がない。

        if (tuketa < tmxketa - 4)
            return 0.00001;
        if (tuketa < tmxketa - 3)
            return 0.0001;
        if (tuketa > tmxketa + 4)
            return 1000;
        if (tuketa > tmxketa + 3)
            return 100;
        //ここまでくれば　少し計算すれば、doubleで精度が足りている
        int d = t.zeroKETA - tm.zeroKETA;
        // Multiplying the num with the larger zeroKETA by 10^|d| puts both at the smaller scale
        // before dividing.
        if (d > 0)
            return (t.num * pow10[d] / tm.num);
        else if (d < 0)
            return (t.num / (tm.num * pow10[-d]));
        else
            return (t.num / tm.num);
    }


    /// <summary>
    /// Floors num only, so when zeroKETA &gt; 0 the part below 10^zeroKETA is dropped while sumKETA
    /// is left as it was.
    /// </summary>
    public BigDoubleGALBETIA floor()
    {
        num = Math.Floor(num);
        return this;
    }
    /// <summary>
    /// Returns -1 once sumKETA reaches 307, where num * 10^zeroKETA would be near or past the range
    /// of double.
    /// </summary>
    public double getDouble()
    {
        if (sumKETA >= 307)
            return -1;
        return num * pow10[zeroKETA];
    }
    /// <summary>
    /// Falls back to double.MaxValue when zeroKETA is past the pow10 table or when the product
    /// overflows.
    /// </summary>
    public double getDouble_MaxValueIfInfinty()
    {
        if (pow10.Length <= zeroKETA)
            return double.MaxValue;
        double d = num * pow10[zeroKETA];
        if (double.IsInfinity(d))
            return double.MaxValue;
        return d;
    }
    /// <summary>
    /// Has no range checks, so a zeroKETA of 300 or more throws from the pow10 index.
    /// </summary>
    public double getDouble_Fast()
    {
        return num * pow10[zeroKETA];
    }

    /// <summary>
    /// sumKeta か Numぐらいじゃないと値を確定できない時間もったいない。
    /// </summary>
    public static bool operator <(BigDoubleGALBETIA z, double zx)
    {
        return z.isMyBig(zx) == -1;
    }
    public static bool operator >(BigDoubleGALBETIA z, double zx)
    {
        return z.isMyBig(zx) == 1;
    }
    public static bool operator <=(BigDoubleGALBETIA z, double zx)
    {
        return z.isMyBig(zx) <= 0;
    }
    public static bool operator >=(BigDoubleGALBETIA z, double zx)
    {
        return z.isMyBig(zx) >= 0;
    }
    public static bool operator ==(BigDoubleGALBETIA z, double zx)
    {
        return z.isMyBig(zx) == 0;
    }
    public static bool operator !=(BigDoubleGALBETIA z, double zx)
    {
        return z.isMyBig(zx) != 0;
    }
    public static bool operator <(BigDoubleGALBETIA z, BigDoubleGALBETIA zx)
    {
        return z.isMyBig(zx) == -1;
    }
    public static bool operator >(BigDoubleGALBETIA z, BigDoubleGALBETIA zx)
    {
        return z.isMyBig(zx) == 1;
    }
    public static bool operator <=(BigDoubleGALBETIA z, BigDoubleGALBETIA zx)
    {
        return z.isMyBig(zx) <= 0;
    }
    public static bool operator >=(BigDoubleGALBETIA z, BigDoubleGALBETIA zx)
    {
        return z.isMyBig(zx) >= 0;
    }
    public static bool operator ==(BigDoubleGALBETIA z, BigDoubleGALBETIA zx)
    {
        // Null operands are settled by reference first, so isMyBig is never called on a null
        // instance.
        if (object.ReferenceEquals(z, zx)) return true;
        if (object.ReferenceEquals(z, null) && object.ReferenceEquals(zx, null)) return true;
        if (object.ReferenceEquals(z, null) || object.ReferenceEquals(zx, null)) return false;
        return z.isMyBig(zx) == 0;
    }

    public static bool operator !=(BigDoubleGALBETIA z, BigDoubleGALBETIA zx)
    {
        return !(z==zx);
    }


    static BigDoubleGALBETIA isMyBigTemp = new BigDoubleGALBETIA(0);
    /// <summary>
    /// Returns 1, -1 or 0 for greater, less or equal. Below 307 digits the value is expanded to a
    /// double and compared directly; at 307 or more, t is converted into the shared isMyBigTemp and
    /// the two representations are compared.
    /// </summary>
    public int isMyBig(double t)
    {
        if (sumKETA >= 307)//どうせ桁が合わないので、疲れるがしょうがないが・・・　あまり呼ばれないから大丈夫だろう
            return isMyBig(isMyBigTemp.set(t));

        double dd = num * pow10[zeroKETA];
        if (dd > t) return 1;//同じならボーダー、大きいなら後、小さいなら前。
        if (dd < t) return -1;
        return 0;
    }
    /// <summary>
    /// Orders by sign first, then sumKETA, then num. set and the renormalizing methods leave
    /// zeroKETA = max(0, sumKETA - 16), so an equal sumKETA means an equal scale and comparing the
    /// nums is enough.
    /// </summary>
    public int isMyBig(BigDoubleGALBETIA t)
    {
        if (t.num == 0)
        {
            if (num == 0) return 0;
            if (num > 0) return 1;
            if (num < 0) return -1;
        }
        else
        {
            if (num == 0)
            {
                if (t.num > 0) return -1;
                if (t.num < 0) return 1;
            }
        }

        if (t.num < 0 && num > 0) return 1;
        if (t.num > 0 && num < 0) return -1;

        //両方負、正なら
        if (num < 0 && t.num < 0)
        {
            //負なら答えは反転される

            if (sumKETA > t.sumKETA) return -1;
            if (sumKETA < t.sumKETA) return 1;

            if (num > t.num) return 1;
            if (num < t.num) return -1;
            return 0;
        }

        if (sumKETA > t.sumKETA) return 1;
        if (sumKETA < t.sumKETA) return -1;

        if (num > t.num) return 1;
        if (num < t.num) return -1;

        return 0;
    }


    public void trace(double s)
    {
        Debug.Log(Math.Floor(s));
    }
    public void trace(double ss, string s)
    {
        Debug.Log(Math.Floor(ss) + s);
    }
    public void trace(string s)
    {
        Debug.Log(s);
    }

    /// <summary>
    /// Logs num, zeroKETA and a digit string made of the floored num followed by zeroKETA '0'
    /// characters.
    /// </summary>
    public void trace()
    {
        string rt = Math.Floor(num) + "";
        for (int i = 0; i < zeroKETA; i++)
        {
            rt += "0";
        }
        trace(num + " zero:" + zeroKETA + "| R:" + rt);
    }

    /// <summary>
    /// The trailing number is the digit count of getDouble()'s integer part; at a sumKETA of 307 or
    /// more getDouble returns -1, so it reads 1.
    /// </summary>
    public string gettrace()
    {
        double fff = (getDouble());
        bool isMinus = fff < 0 ? true : false;
        if (isMinus) fff *= -1;
        int f = fff != 0 ? (int)Math.Log10(fff) + 1 : 0;
        if (isMinus) fff *= -1;

        return (num + " zero:" + zeroKETA + " | R:" + getDouble() + 
                " | SumKeta:" + sumKETA + " " + f);
    }
    public string gettrace2()
    {
        double fff = (getDouble());
        bool isMinus = fff < 0 ? true : false;
        if (isMinus) fff *= -1;
        int f = fff != 0 ? (int)Math.Log10(fff) + 1 : 0;
        if (isMinus) fff *= -1;

        return (getDouble() + " | num:" + num + " | zero:" + zeroKETA +
                " | SumKeta:" + sumKETA + " " + f);
    }
    public void traceR()
    {
        string rt = Math.Floor(num) + "";
        for (int i = 0; i < zeroKETA; i++)
        {
            rt += "0";
        }
        trace(rt);
    }
    /// <summary>
    /// Builds the same digit string as traceR but returns it instead of logging it.
    /// </summary>
    public string gettraceR()
    {
        string rt = Math.Floor(num) + "";
        for (int i = 0; i < zeroKETA; i++)
        {
            rt += "0";
        }
        return rt;
    }
}
