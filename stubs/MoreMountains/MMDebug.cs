// Stand-in for the MoreMountains tools' MMDebug.RayCast: the 2D ray cast of the engine stand-in, so
// that a touch picks the object under it; the debug ray is not drawn. Not MoreMountains' code.
using UnityEngine;

namespace MoreMountains.Tools
{
	public static class MMDebug
	{
		public static RaycastHit2D RayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, Color color, bool drawGizmo)
		{
			return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
		}
	}
}
