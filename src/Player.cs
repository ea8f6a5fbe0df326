/*
 * Handles the ball's contacts. A Box pushes it right with an impulse, an Enemy kills it and the
 * Finish starts the success sequence; coin triggers tell the Coin to count itself. Die and
 * GameSuccess both stop the body and then hand off to the MainCamera on the main camera. Once
 * isSuccess is set, Die returns at once, so an enemy touched during the success tween does
 * nothing. MoveToPortal shrinks and fades the character into the entry portal, then jumps the ball
 * to the exit.
 */
using UnityEngine;
using LinePuzzle.Common;

namespace LinePuzzle
{
	public class Player : MonoBehaviour
	{

		public GameObject character;

		public GameObject bombAnimation;

		public bool isSuccess;

		/// <summary>
		/// MainCamera.OnReload reads this to refuse a reload while dead; only SetLive clears it.
		/// </summary>
		private bool isDie;

		public bool IsDie
		{
			get { return isDie; }
		}

		private Vector3 toPortal;
		// Start is called before the first frame update
		void Start()
		{

		}



		void OnCollisionEnter2D(Collision2D coll)
		{
			if (coll.gameObject.tag == "Box")
			{
				gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(1.0f, 0.0f), ForceMode2D.Impulse);
			}
			else if (coll.gameObject.tag == "Enemy")
			{
				Die();
			}
			else if (coll.gameObject.tag == "Finish")
			{
				GameSuccess(coll.gameObject.transform.position);
			}
		}

		void OnTriggerEnter2D(Collider2D col)
		{
			if(col.gameObject.tag == "Coin")
			{
				Debug.Log("coin");
				col.gameObject.GetComponent<Coin>().Gain();
			}
		}

		public void SetLive()
		{
			isDie = false;
		}
		public void Die()
		{
			if(isSuccess)
			{
				return;
			}
			isDie = true;
			gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.0f;
			gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			gameObject.GetComponent<Rigidbody2D>().freezeRotation = true;

			character.gameObject.SetActive(false);
			bombAnimation.SetActive(true);

			// The lose window opens one second after the explosion animation is turned on.
			LeanTween.delayedCall(1.0f, ShowFailPopup);
		}
		public void ShowFailPopup()
		{
			Camera.main.GetComponent<MainCamera>().ShowLoseWindow();


		}

		public void GameSuccess(Vector3 pos)
		{
			isSuccess = true;
			Camera.main.GetComponent<MainCamera>().SetGameSuccessOn();
			gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.0f;
			gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			LeanTween.alpha(character.gameObject,0.0f,1.5f);
			// EndSuccess runs when the 1.5 s move onto the finish completes; it opens the popup
			// and then saves progress.
			LeanTween.move(character.gameObject, pos, 1.5f).setOnComplete(EndSuccess);
		}

		private void EndSuccess()
		{
			gameObject.GetComponent<Rigidbody2D>().freezeRotation = true;
			Camera.main.GetComponent<MainCamera>().ShowSuccessPopup();
			Camera.main.GetComponent<MainCamera>().SetSuccessProc();
		}

		public void MoveToPortal(Vector3 from, Vector3 to)
		{
			LeanTween.move(this.gameObject, from, 0.4f).setOnComplete(MoveToPortalComplete);

			LeanTween.alpha(character.gameObject, 0.0f, 0.3f);
			LeanTween.scale(character.gameObject, new Vector3(0.2f, 0.2f), 0.3f);
			
			// The exit point is kept for MoveToPortalComplete; the 0.3 s fade and shrink end
			// before the 0.4 s move into the entry portal.
			toPortal = to;
		}

		private void MoveToPortalComplete()
		{
			// A zero-length alpha tween restores full opacity at once, undoing the fade.
			LeanTween.alpha(character.gameObject, 1.0f, 0.0f);
			character.gameObject.transform.localScale = new Vector3(1.0f, 1.0f);

			this.gameObject.transform.position = toPortal;
		}

		// Update is called once per frame
		void Update()
		{

		}
	}
}
