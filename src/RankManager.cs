/*
 * Builds a fixed table of eleven ranks in ascending point order on construction and maps a point
 * total to the rank held and the one that follows.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using System;
using System.Linq;


public class RankManager
{
    private List<Rank> allRanksOrdered;

    public RankManager()
    {
        GenerateRanks();
    }

    /// <summary>
    /// The list must stay ascending by pointsRequired, because GetRankFromPoints keeps the last
    /// rank whose threshold is met.
    /// </summary>
    private void GenerateRanks()
    {
        allRanksOrdered = new List<Rank>();
        Rank rank;
        rank = new Rank("Civilian", "Rank/Private", 0, 1);
        allRanksOrdered.Add(rank);
        rank = new Rank("Private", "Rank/Private 2", 5, 2);
        allRanksOrdered.Add(rank);
        rank = new Rank("Specialist", "Rank/Specialist", 15, 3);
        allRanksOrdered.Add(rank);
        rank = new Rank("Corporal", "Rank/Corporal", 35, 4);
        allRanksOrdered.Add(rank);
        rank = new Rank("Sergeant", "Rank/Sergeant", 65, 5);
        allRanksOrdered.Add(rank);
        rank = new Rank("Officer", "Rank/Officer", 130, 6);
        allRanksOrdered.Add(rank);
        rank = new Rank("Lieutenant", "Rank/Lieutenant", 290, 7);
        allRanksOrdered.Add(rank);
        rank = new Rank("Captain", "Rank/Captain", 550, 8);
        allRanksOrdered.Add(rank);
        rank = new Rank("Major", "Rank/Major", 1000, 9);
        allRanksOrdered.Add(rank);
        rank = new Rank("Colonel", "Rank/Colonel", 1350, 10);
        allRanksOrdered.Add(rank);
        rank = new Rank("General", "Rank/General", 1800, 11);
        allRanksOrdered.Add(rank);
    }

    /// <summary>
    /// Returns a two-element array in which [0] is the current rank and [1] is the next one. With
    /// 100 points, Sergeant (65) is current and Officer (130) is next; 2000 points give General and
    /// null. Negative totals meet no threshold, so both entries are null.
    /// </summary>
    public Rank[] GetRankFromPoints(int points)
    {
        Rank currentRank = null;
        Rank nextRank = null;
        Rank[] ranks = new Rank[2];
        for (int i = 0; i < allRanksOrdered.Count; i++)
        {
            if (points >= allRanksOrdered[i].pointsRequired)
            {
                currentRank = allRanksOrdered[i];
                // The next rank is recorded only while a later rank exists, and is cleared to null
                // at the top rank.
                if (i + 1 < allRanksOrdered.Count)
                { nextRank = allRanksOrdered[i + 1]; }
                else
                { nextRank = null; }
            }
        }
        ranks[0] = currentRank;
        ranks[1] = nextRank;
        return ranks;
    }
}
