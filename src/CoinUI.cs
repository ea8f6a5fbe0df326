/*
 * Writes the given coin text into the linked label.
 */
using UnityEngine;

namespace LinePuzzle
{
	public class CoinUI : MonoBehaviour
	{
		public UILabel coinLabel;

		public void SetCoinLabel(string coin)
		{
			coinLabel.text = coin;
		}
	}
}
