using UnityEngine;

/// <summary>
/// One side of a circle where a wall can stand and where paths leave it: 0 right, 1 up, 2 left,
/// 3 down. With circleSizeInNodes 10 and halfConnectionLength 0.5, for the right side of a circle
/// at (0, 0): the wall stands on the edge at (5, 0), the inside attack point is at (4, 0) in the
/// inner disc, and the outside attack point is at (5.25, 0) in this circle's half of the connection.
/// </summary>
public class WallPoint
{
	public Vector2 currentPos;
	public Vector2 attackPointInside;
	public Vector2 attackPointOutside;
	public int circleAreaToSplit;
	public Thing thing;

	private Circle circle;

	/// <summary>
	/// Needs the circle's Awake to have set currentPos and general.
	/// </summary>
	public WallPoint(Circle tcircle, int tdirection) {
		circle = tcircle;
		circleAreaToSplit = tdirection;
		thing = null;

		Vector2 dir = Vector2.zero;
		switch (tdirection) {
		case 0:
			dir = new Vector2(1, 0);
			break;
		case 1:
			dir = new Vector2(0, 1);
			break;
		case 2:
			dir = new Vector2(-1, 0);
			break;
		case 3:
			dir = new Vector2(0, -1);
			break;
		}

		// Integer division as in Circle.AreaWithPoint, so the wall sits exactly on the disc's edge.
		float radius = circle.general.circleSizeInNodes / 2;
		float halfConnection = circle.general.halfConnectionLength;
		// The connection's 2 by 2 rect is centred on the midpoint between the circles, radius +
		// halfConnection out, so this circle's half starts 1 unit back from it (4.5 with 10 and 0.5).
		float connectionRectStart = radius + halfConnection - 1f;

		currentPos = circle.currentPos + radius * dir;
		// Half a unit before the connection rect, so AreaWithPoint gives 4 there, and 1 unit from
		// the wall, so melee attackers and workers (reach 1.2) reach it.
		attackPointInside = circle.currentPos + (connectionRectStart - 0.5f) * dir;
		// Halfway between the disc's edge and the midpoint: in this circle's half of the connection
		// and outside the inner disc. The neighbour's point lies halfConnection (0.5) further on,
		// beyond AStar's 0.2 matching distance.
		attackPointOutside = circle.currentPos + (radius + 0.5f * halfConnection) * dir;
	}

	public int HasConnection() {
		if (circle.ConnectedCircleInDirection(circleAreaToSplit) != null) {
			return 1;
		}
		return 0;
	}
}
