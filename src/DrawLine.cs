/*
 * Each frame, a fresh press makes a copy of linePrefab and keeps it in lines. While the button is
 * held and pen remains, the mouse point is appended and its distance from the last point comes off
 * pen; MainCamera is then told the fraction left. Release copies the points into the
 * EdgeCollider2D, makes the line rigid and turns gravity on. ReLoadLines destroys every line and
 * refills pen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LinePuzzle
{
	/// <summary>
	/// Draws a line with the mouse while pen is left. On release the line turns rigid and the ball
	/// starts to fall.
	/// </summary>
	public class DrawLine : MonoBehaviour
	{
		public GameObject linePrefab;
		public float penLength;

		float pen;
		GameObject currentLine;
		List<GameObject> lines = new List<GameObject>();

		void Start()
		{
			pen = penLength;
		}

		void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
				GetComponent<MainCamera>().CheckFirstClick();
				currentLine = Instantiate(linePrefab, Vector3.zero, Quaternion.identity);
				lines.Add(currentLine);
			}

			if (currentLine == null)
			{
				return;
			}

			LineRenderer lineRenderer = currentLine.GetComponent<LineRenderer>();
			Vector3[] positions = new Vector3[lineRenderer.positionCount];
			lineRenderer.GetPositions(positions);

			if (Input.GetMouseButton(0) && pen > 0)
			{
				Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				point.z = 0.0f;
				if (positions.Length > 0)
				{
					// The first point is free; a gap of (1, 0.3) costs √1.09 ≈ 1.04. Pen never
					// drops below 0 or rises above penLength.
					pen = Mathf.Clamp(pen - Vector3.Distance(positions[positions.Length - 1], point), 0.0f, penLength);
				}
				lineRenderer.positionCount++;
				lineRenderer.SetPosition(positions.Length, point);
				GetComponent<MainCamera>().SetPenProgress(pen / penLength);
			}
			else if (Input.GetMouseButtonUp(0))
			{
				Vector2[] points = new Vector2[positions.Length];
				for (int i = 0; i < positions.Length; ++i)
				{
					points[i] = positions[i];
				}
				EdgeCollider2D edge = currentLine.GetComponent<EdgeCollider2D>();
				edge.points = points;
				currentLine.GetComponent<RigidLine>().StartRigid(edge);
				GetComponent<MainCamera>().GravityScaleOn();
				currentLine = null;
			}
		}

		public void ReLoadLines()
		{
			foreach (GameObject line in lines)
			{
				Destroy(line);
			}
			lines.Clear();
			currentLine = null;
			pen = penLength;
		}
	}
}
