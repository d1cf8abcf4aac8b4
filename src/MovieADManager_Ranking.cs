/*
 * Shows a rewarded movie ad for the ranking screen: showFunc stores a completion callback and
 * starts the ad, and any of the three end handlers later runs that callback.
 */
using UnityEngine;

public class MovieADManager_Ranking : MonoBehaviour
{
    public ADFRewardMovieMana adfManagerC;
    public AdsMana adsMana;

    /// <summary>
    /// Null until showFunc runs, so the end handlers do nothing before then.
    /// </summary>
    UnityEngine.Events.UnityAction movieEndCollBack;

    public MovieADManager_Ranking()
    {
    }
    
    public bool getIsReady()
    {
        return adfManagerC.getIsReady();
    }

    /// <summary>
    /// 動画広告を表示する呼び出し
    /// </summary>
    /// <param name="movieEndCollBack">動画終了時に呼ばれる処理</param>
    public void showFunc(UnityEngine.Events.UnityAction movieEndCollBack)
    {
        // Stored before playback starts, so an end handler fired by the ad finds it set.
        this.movieEndCollBack = movieEndCollBack;
        adfManagerC.adfMovieRewardShowFunc_ranking();
    }

    /// <summary>
    /// デバッグURLで動画を表示したい場合の最小変更でできる呼び出し
    /// </summary>
    public void BUTTON_debugStart()
    {
        // Leaves the callback unchanged, so the end handlers run one kept from an earlier
        // showFunc, if there is one.
        adfManagerC.adfMovieRewardShowFunc();
    }

    /// <summary>
    /// 動画終了時に呼ばれる
    /// 成功した時
    /// </summary>
    public void movieSaiseiOk()
    {
        if (movieEndCollBack != null) movieEndCollBack();
    }


    /// <summary>
    /// 動画終了時失敗した時
    /// </summary>
    public void movieSaiseiSippai()
    {
        // Failure runs the same callback as success, so callers cannot tell the two apart.
        if (movieEndCollBack != null) movieEndCollBack();
    }

    /// <summary>
    /// 動画終了時という大きい意味合いで呼ばれている。
    /// </summary>
    public void movieSaiseiEndOk()
    {
        if (movieEndCollBack != null) movieEndCollBack();
    }
}
