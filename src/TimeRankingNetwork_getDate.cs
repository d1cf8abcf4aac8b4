/*
 * Holds the time ranking manager reference and the host and script path for current ranking data.
 */
using System.Net.Sockets;
using UnityEngine;
/// <summary>
/// WWWテスト
/// </summary>
public class TimeRankingNetwork_getDate : MonoBehaviour {
    public TimeRankingMana timeRankingMana;
    private string url = "ranking-server.example";
    private string url2 = "/tower/var161/TiRaCurrentData.php";
}
