/*
 * Moves the block back and forth along x, and at start tints its sprite children with the color of
 * a parent Tilemap if the parent has one.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

namespace LinePuzzle
{
	public class MovingBlock : MonoBehaviour
	{


		public float rangeRight = 1.0f;
		public float rangeLeft = -1.0f;


		public float speed = 1.0f;

		float offset;
		Vector3 moveDir = new Vector3(1.0f, 0.0f);
		// Start is called before the first frame update
		void Start()
		{
			if (transform.parent.gameObject.GetComponent<Tilemap>() != null)
			{
				Color color = transform.parent.gameObject.GetComponent<Tilemap>().color;


				foreach (Transform child in transform)
				{
					if (child.gameObject.GetComponent<SpriteRenderer>() != null)
					{
						child.gameObject.GetComponent<SpriteRenderer>().color = color;
					}
				}
			}
		}

		// Update is called once per frame
		void Update()
		{
			// offset counts seconds moved, not distance, so travel scales with speed. With speed 2
			// and the default ±1 range, the first leg takes about 1 s (2 units right) and each
			// later leg about 2 s (4 units).
			if (moveDir.x > 0)
				offset += Time.deltaTime;
			else
				offset -= Time.deltaTime;

			if (offset > rangeRight)
			{
				moveDir.x = -1;
			}
			else if (offset < rangeLeft)
			{
				moveDir.x = 1;
			}

			transform.position += moveDir * speed * Time.deltaTime;
		}
	}
}
