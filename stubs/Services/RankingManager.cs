// Stand-in for the leaderboard service: a local board that keeps this player's best score per
// board (0 for the game, a stage number for a stage) and prints it, or that it is empty, when
// shown.
using System.Collections.Generic;
using UnityEngine;

public class RankingManager : SingletonMonoBehaviour<RankingManager>
{
    private const int GAME_BOARD = 0;
    private readonly Dictionary<int, int> _bestScores = new Dictionary<int, int>();
    private int _lastBoard = -1;

    public void ReportScore(int score)
    {
        ReportScore(GAME_BOARD, score);
    }

    public void ReportScore(int stageNo, int score)
    {
        _bestScores[stageNo] = _bestScores.TryGetValue(stageNo, out var best) && best > score ? best : score;
        _lastBoard = stageNo;
        Debug.Log("[Ranking] reported " + score + " to board " + stageNo);
    }

    /// <summary>The player's place on the last reported board: the board holds only this player,
    /// so 1 once a score is on it, 0 before.</summary>
    public void GetRankingValue()
    {
        SingletonMonoBehaviour<AdManager>.Instance.Ranking = _bestScores.ContainsKey(_lastBoard) ? 1 : 0;
    }

    public void ShowLeaderBoard()
    {
        if (_bestScores.Count == 0) Debug.Log("[Ranking] the board is empty: no score reported yet");
        foreach (var board in _bestScores)
        {
            Debug.Log("[Ranking] board " + board.Key + ": 1. " + board.Value);
        }
    }
}
