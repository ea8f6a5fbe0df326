using UnityEngine;

namespace LinePuzzle
{
	public class Stone : MonoBehaviour
	{

		private Vector3 toPortal;

		/// <summary>
		/// Same portal move as Player's, but it fades and scales the stone itself.
		/// </summary>
		public void MoveToPortal(Vector3 from, Vector3 to)
		{
			LeanTween.move(this.gameObject, from, 0.4f).setOnComplete(MoveToPortalComplete);

			LeanTween.alpha(this.gameObject, 0.0f, 0.3f);
			LeanTween.scale(this.gameObject, new Vector3(0.2f, 0.2f), 0.3f);

			toPortal = to;
		}

		private void MoveToPortalComplete()
		{
			// Restore look and size before placing the stone at the exit.
			LeanTween.alpha(this.gameObject, 1.0f, 0.0f);
			this.gameObject.transform.localScale = new Vector3(1.0f, 1.0f);

			this.gameObject.transform.position = toPortal;
		}
		// Start is called before the first frame update
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{

		}
	}
}
