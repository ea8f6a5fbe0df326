/*
 * Gain reports the coin to the main camera's MainCamera, then hides the coin.
 */
using UnityEngine;

namespace LinePuzzle
{
	public class Coin : MonoBehaviour
	{
		public void Gain()
		{
			Camera.main.GetComponent<MainCamera>().CoinGain();
			gameObject.SetActive(false);
		}
	}
}
