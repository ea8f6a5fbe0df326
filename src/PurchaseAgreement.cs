/*
 * Puts a fixed price of 400 in the label each time the object is enabled; agreeing only writes a
 * log line.
 */
using UnityEngine;

namespace LinePuzzle
{
	public class PurchaseAgreement : MonoBehaviour
	{

		public UILabel priceLbl;
		int price = 400;
		private void OnEnable()
		{
			priceLbl.text = price.ToString();
		}

		public void PurchaseAgree()
		{
			Debug.Log("agree");
		}

	}
}
