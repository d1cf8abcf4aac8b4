/// <summary>
/// Fixed-length array of doubles with times entries, each starting at initNum. SetA_Init copies
/// loaded values in, ignoring extras and filling positions past t's end (all of them when t is
/// null) with initNum; e.g. times 3, initNum 0, t {5} gives {5, 0, 0}.
/// </summary>
public class SaveDataArray
{
    // 配列
    public double[] a;
    public double initNum;
    public int times;

    public SaveDataArray(double initNum,int times)
    {
        this.initNum  = initNum;
        this.times    = times;

        a = new double[times];

        for (int i = 0; i < times; i++)
        {
            a[i] = initNum;
        }
    }

    public void SetA_Init(double[] t)
    {
        if (t != null)
        {
            for (int i = 0; i < times; i++)
            {
                if (i < t.Length)
                {
                    a[i] = t[i];
                }
                else
                {
                    a[i] = initNum;
                }
            }
        }
        else
        {
            for (int i = 0; i < times; i++)
            {
                a[i] = initNum;
            }
        }
    }
}
