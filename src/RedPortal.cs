/*
 * Sends a player or stone that enters it to another RedPortal under the same parent, and spins at
 * half a turn per second.
 */
using UnityEngine;

namespace LinePuzzle
{
	public class RedPortal : MonoBehaviour
	{

		/// <summary>
		/// Marks this portal as a destination, so the trigger fired by the arriving object is
		/// absorbed instead of sending it straight back.
		/// </summary>
		private bool isExitPortal;

		public GameObject blinkAnimation;

		public void SetExitPortal()
		{
			isExitPortal = true;
		}

		void Start()
		{

		}

		void OnTriggerEnter2D(Collider2D col)
		{
			if (col.gameObject.tag == "Player")
			{
				if (isExitPortal)
				{
					isExitPortal = false;
					blinkAnimation.SetActive(true);
					return;
				}

				// The first other RedPortal in child order is the exit, so with more than two
				// portals under one parent the later ones are never picked from here.
				foreach (Transform child in transform.parent)
				{
					if (child.gameObject.GetComponent<RedPortal>() != null && child.gameObject != this.gameObject)
					{
						child.gameObject.GetComponent<RedPortal>().SetExitPortal();

						col.gameObject.GetComponent<Player>().MoveToPortal(this.gameObject.transform.position, child.gameObject.transform.position);
						blinkAnimation.SetActive(true);
						return;
					}
				}
			}
			if (col.gameObject.GetComponent<Stone>() != null)
			{
				if (isExitPortal)
				{
					isExitPortal = false;
					blinkAnimation.SetActive(true);
					return;
				}

				foreach (Transform child in transform.parent)
				{
					if (child.gameObject.GetComponent<RedPortal>() != null && child.gameObject != this.gameObject)
					{
						child.gameObject.GetComponent<RedPortal>().SetExitPortal();

						col.gameObject.GetComponent<Stone>().MoveToPortal(this.gameObject.transform.position, child.gameObject.transform.position);
						blinkAnimation.SetActive(true);
						return;
					}
				}
			}
		}


		void Update()
		{
			// 180 degrees per second about the z axis.
			transform.Rotate(Vector3.forward, Time.deltaTime * 180, Space.Self);
		}
	}
}
