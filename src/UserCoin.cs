/*
 * Writes the user's coin count into its label as text.
 */
using UnityEngine;

namespace LinePuzzle
{
	public class UserCoin : MonoBehaviour
	{
		public UILabel coinLbl;

		public void SetCoinLbl(int coin)
		{
			coinLbl.text = coin.ToString();
		}
	}
}
