/*
 * Holds fixed reward tables for leagues 0–2 and maps a percentile standing to one of seven reward
 * tiers. The tables and the matching threshold list are filled lazily on the first GetHousyuList
 * call, which GetHousyu and GetHousyuListStr both make, so GetZyuniListStr returns an empty string
 * until one of those has run. GetHousyu and GetHousyuListStr clamp the league to 0–2 before
 * looking it up. GetHousyuList does not clamp, so any other key makes the Dictionary indexer
 * throw.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeRankingHousyuMana
{
	private List<int> zyuniNumList = new List<int>();
	private Dictionary<int, List<TimeRankingHousyuMana.RankingHousyu>> rankHousyuDict = new Dictionary<int, List<TimeRankingHousyuMana.RankingHousyu>>();
	/// <summary>
	/// One reward tier; -1 (or any value below 1) in a field means that reward is not given.
	/// </summary>
	public class RankingHousyu
	{
		public int crystal = -1;
		public int redBox = -1;
		public int goldBoxLV2 = -1;
		public int goldBoxLV3 = -1;
		public RankingHousyu(int crystal = -1, int redBox = -1, int goldBoxLV2 = -1, int goldBoxLV3 = -1)
		{
			this.crystal = crystal;
			this.redBox = redBox;
			this.goldBoxLV2 = goldBoxLV2;
			this.goldBoxLV3 = goldBoxLV3;
		}
		/// <summary>
		/// Builds TMP rich text from each reward of at least 1, joined by " - ". Example: (2, 3,
		/// -1, -1) yields the index 4 sprite "x2 - " then the index 6 sprite "x3". goldBoxLV3 is
		/// not rendered here. With nothing to show, it falls back to the string returned by L.gTMP.
		/// </summary>
		public string GetRichStr()
		{
			string richStr = string.Empty;
            if (crystal >= 1)
			{
				richStr += "<sprite=\"GALBETIAEmoji\" index=4>x" + crystal;
			}
            if (redBox >= 1)
			{
				if (richStr.Length != 0)
				{
					richStr += " - ";
				}
				richStr += "<sprite=\"GALBETIAEmoji\" index=6>x" + redBox;
			}
            if (goldBoxLV2 >= 1)
			{
				if (richStr.Length != 0)
				{
					richStr += " - ";
				}
				richStr += "<sprite=\"GALBETIAEmoji\" index=8>x" + goldBoxLV2;
			}
            if (richStr.Length == 0)
			{
				richStr = L.gTMP("なし");
			}
			return richStr;
		}
        public override string ToString()
		{
			return string.Concat(new object[]
			{
				"crystal:",
				this.crystal,
				" redBox:",
				this.redBox,
				" goldBoxLV2:",
				this.goldBoxLV2,
				" goldBoxLV3:",
				this.goldBoxLV3
			});
		}
	}
	public TimeRankingHousyuMana()
	{
	}
	public List<TimeRankingHousyuMana.RankingHousyu> GetHousyuList(int league)
	{
        // The Count check makes the filling run only once per instance; the seven rows of each
        // league line up by index with the seven thresholds added below.
        if (rankHousyuDict.Count == 0)
		{
			this.rankHousyuDict.Add(0, new List<TimeRankingHousyuMana.RankingHousyu>
			{
				new TimeRankingHousyuMana.RankingHousyu(1, 3, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(1, 3, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(1, 3, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(1, 1, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(1, 1, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(-1, -1, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(-1, -1, -1, -1)
			});
			this.rankHousyuDict.Add(1, new List<TimeRankingHousyuMana.RankingHousyu>
			{
				new TimeRankingHousyuMana.RankingHousyu(2, 4, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(2, 4, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(2, 3, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(2, 3, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(2, 1, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(2, 1, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(2, 1, -1, -1)
			});
			this.rankHousyuDict.Add(2, new List<TimeRankingHousyuMana.RankingHousyu>
			{
				new TimeRankingHousyuMana.RankingHousyu(7, 7, 2, -1),
				new TimeRankingHousyuMana.RankingHousyu(5, 6, 2, -1),
				new TimeRankingHousyuMana.RankingHousyu(3, 6, 1, -1),
				new TimeRankingHousyuMana.RankingHousyu(3, 5, 1, -1),
				new TimeRankingHousyuMana.RankingHousyu(3, 5, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(3, 4, -1, -1),
				new TimeRankingHousyuMana.RankingHousyu(3, 3, -1, -1)
			});
			// Upper bounds, in percent, of each tier; they repeat the literal bounds used in
			// GetHousyu, so both must be changed together.
			this.zyuniNumList.Add(1);
			this.zyuniNumList.Add(3);
			this.zyuniNumList.Add(10);
			this.zyuniNumList.Add(30);
			this.zyuniNumList.Add(50);
			this.zyuniNumList.Add(75);
			this.zyuniNumList.Add(100);
		}
		return this.rankHousyuDict[league];
	}
	public TimeRankingHousyuMana.RankingHousyu GetHousyu(int league, int zyuni)
	{
        if (league < 0)
		{
			league = 0;
		}
        if (league > 2)
		{
			league = 2;
		}
		List<TimeRankingHousyuMana.RankingHousyu> housyuList = GetHousyuList(league);
        // Negative percentiles mean no standing and return null; 0 falls into the first tier.
        // Example: league 1 with zyuni 5 passes the 1 and 3 checks and stops at 10, returning row
        // 2, (2, 3, -1, -1).
        if (zyuni <= -1)
		{
			return null;
		}
        if (zyuni <= 1)
		{
			return housyuList[0];
		}
        if (zyuni <= 3)
		{
			return housyuList[1];
		}
        if (zyuni <= 10)
		{
			return housyuList[2];
		}
        if (zyuni <= 30)
		{
			return housyuList[3];
		}
        if (zyuni <= 50)
		{
			return housyuList[4];
		}
        if (zyuni <= 75)
		{
			return housyuList[5];
		}
		// Anything above 75, including values above 100, gets the last row.
		return housyuList[6];
	}
	/// <summary>
	/// One "N%" line per threshold, in the same order and count as the rows of GetHousyuListStr.
	/// </summary>
	public string GetZyuniListStr()
	{
		string zyuniStr = string.Empty;
		for (int i = 0; i < this.zyuniNumList.Count; i++)
		{
			zyuniStr = zyuniStr + this.zyuniNumList[i] + "%\n";
		}
		return zyuniStr;
	}
	public string GetHousyuListStr(int league)
	{
        if (league < 0)
		{
			league = 0;
		}
        if (league > 2)
		{
			league = 2;
		}
		string housyuStr = string.Empty;
		List<TimeRankingHousyuMana.RankingHousyu> housyuList = GetHousyuList(league);
		for (int i = 0; i < housyuList.Count; i++)
		{
			housyuStr = housyuStr + housyuList[i].GetRichStr() + "\n";
		}
		return housyuStr;
	}
}
