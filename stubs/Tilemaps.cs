// Stand-in for Unity's tilemaps: a Tilemap is only its tint; no tile is drawn.
namespace UnityEngine.Tilemaps
{
	public class Tilemap : Component
	{
		public Color color = new Color(1, 1, 1);
	}
}
