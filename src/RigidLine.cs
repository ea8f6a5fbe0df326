using UnityEngine;

namespace LinePuzzle
{
	public class RigidLine : MonoBehaviour
	{

		Vector3 startPos;
		bool isRigidMove;

		public EdgeCollider2D edgeCollider;
		// Start is called before the first frame update

		void Start()
		{

		}

		public void StartRigid(EdgeCollider2D edge)
		{
			startPos = transform.position;
			// A very small gravity makes the line drift downward slowly.
			GetComponent<Rigidbody2D>().gravityScale = 0.005f;
			this.edgeCollider = edge;
			isRigidMove = true;
		}

		// Update is called once per frame

		void Update()
		{
			if (isRigidMove)
			{
				// Renderer and collider points get the same offset, the drift since the last frame,
				// so the collider follows the drawn line.
				Vector3[] positions = new Vector3[GetComponent<LineRenderer>().positionCount];
				Vector2[] positions2 = new Vector2[GetComponent<LineRenderer>().positionCount];
				GetComponent<LineRenderer>().GetPositions(positions);
				for (int i = 0; i < GetComponent<LineRenderer>().positionCount; ++i)
				{
					GetComponent<LineRenderer>().SetPosition(i, new Vector3(positions[i].x - (startPos.x - transform.position.x), positions[i].y - (startPos.y - transform.position.y), 0.0f));

					positions2[i].x = positions[i].x - (startPos.x - transform.position.x);
					positions2[i].y = positions[i].y - (startPos.y - transform.position.y);
				}
				edgeCollider.points = positions2;
				startPos = transform.position;
			}
		}
	}
}
