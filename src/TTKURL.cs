using System;

/// <summary>
/// Every game-server URL. All of them hang off one base address, the GAME_SERVER_URL setting
/// (default: the server stand-in on this machine), plus the PHP endpoint's name.
/// </summary>
public static class TTKURL
{
    public static string url = Base();

    //通常
    public static string url_Info181 = url + "Info181.php";
    // GetTIME falls back to this one; it keeps "/GetTIME" and ".php" like the servers sent in the info reply.
    public static string url_GetTime = url + "GetTIME.php";
    public static string url_GetTimeAndVar181 = url + "GetTimeAndVar181.php";
    public static string url_GetMID181 = url + "GetMID181.php";
    public static string url_GetNID = url + "GetNID.php";
    public static string url_GetNIDCheck = url + "GetNIDCheck.php";
    public static string url_GetKakinSerber181 = url + "GetKakinSerber181.php";
    public static string url_buyand181 = url + "buyand181.php";
    public static string url_buyios181 = url + "buyios181.php";
    public static string url_GetBuyZyun181 = url + "GetBuyZyun181.php";
    public static string url_GetPlayerData181 = url + "GetPlayerData181.php";
    public static string url_GetPlayerData181AndPlayer181 = url + "GetPlayerData181AndPlayer181.php";
    public static string url_GetPlayerData181AndPlayerItem181 = url + "GetPlayerData181AndPlayerItem181.php";
    public static string url_Save = url + "Save.php";
    public static string url_Load = url + "Load.php";
    public static string url_SendMail = url + "SendMail.php";
    public static string url_NetDebugTest = url + "NetDebugTest.php";

    // Callers join this one to url themselves.
    public static string url_PlayerWriteMID = "PlayerWriteMID.php";

    //時間制限バトル: callers join these to url_aws
    public static string url_aws = url;
    public static string url_TiRaCurrentData = "TiRaCurrentData.php";
    public static string url_TiRaSendFl = "TiRaSendFl.php";
    public static string url_TiRaGetZyuni = "TiRaGetZyuni.php";

    static string Base()
    {
        string s = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        if (string.IsNullOrEmpty(s))
        {
            s = "http://127.0.0.1:8181/";
        }
        // The endpoint names are joined straight on, so the base ends in "/".
        if (!s.EndsWith("/"))
        {
            s += "/";
        }
        return s;
    }
}
