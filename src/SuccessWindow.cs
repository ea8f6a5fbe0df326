/*
 * Writes the gained coin count into its label as text.
 */
using UnityEngine;

namespace LinePuzzle
{
	public class SuccessWindow : MonoBehaviour
	{
		public UILabel getCoinLbl;

		public void SetGetCoinCount(int coinCount)
		{
			getCoinLbl.text = coinCount.ToString();
		}
	}
}
