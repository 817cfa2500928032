/*
 * Displays the player's rank, polled from AdManager.Ranking after requesting it from
 * RankingManager. The frame appears on the first positive rank. After that, the label changes only
 * when the rank improves: 12 then 8 shows 8, but 8 then 12 keeps 8.
 */
using UnityEngine;

public class RankingLabel : MonoBehaviour
{
	// ランキング外ならfalseになる
	[SerializeField]
	private GameObject frame;
	[SerializeField]
	private UILabel lbl;

	// 最後に表示したランキング
	private int lastRank = -1;

	private void Start()
	{
		SingletonMonoBehaviour<RankingManager>.Instance.GetRankingValue();
	}

	private void LateUpdate()
	{
		if (SingletonMonoBehaviour<AdManager>.Instance.Ranking > 0)
		{
			// 初回のみ
			if (this.lastRank < 0)
			{
				this.frame.SetActive(true);

				// 数値表示
				this.lbl.text = SingletonMonoBehaviour<AdManager>.Instance.Ranking.ToString();
				this.lastRank = SingletonMonoBehaviour<AdManager>.Instance.Ranking;

                SingletonMonoBehaviour<RankingManager>.Instance.GetRankingValue();
            }
			else if (SingletonMonoBehaviour<AdManager>.Instance.Ranking < this.lastRank)
			{
				// 順位が上がったら
				this.lbl.text = SingletonMonoBehaviour<AdManager>.Instance.Ranking.ToString();
				this.lastRank = SingletonMonoBehaviour<AdManager>.Instance.Ranking;
			}

            // The request is repeated every frame while a rank exists.
            SingletonMonoBehaviour<RankingManager>.Instance.GetRankingValue();
        }
	}
}
