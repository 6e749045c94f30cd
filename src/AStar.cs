/*
 * Finds paths across the circle map with A*. Reset builds a graph from the circles' wall points.
 * Each wall point gets an inner node, and a wall that connects to another circle also gets an
 * outer node. Edges link the nodes inside a circle, pass through each wall, and cross to the
 * facing wall of the neighbouring circle. Search links temporary start and target nodes into this
 * graph and runs A* over the shared nodes, costing terrain speed, enemy wall occupants and an
 * exploration bias. It then walks the parent links back into a list of positions and unlinks the
 * temporary nodes before returning.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AStar : MonoBehaviour {
	List<APoint> openList = new List<APoint>();
	List<APoint> closedList = new List<APoint>();
	/// <summary>
	/// The stationary graph nodes; FindAPointWithPos scans this list linearly, so building the
	/// neighbours costs one scan per edge.
	/// </summary>
	List<APoint> aPoints = new List<APoint>();

	/// <summary>
	/// Node count at the last refresh; Search uses it to cap both the search loop and the walk back
	/// along the path.
	/// </summary>
	private int aPointCount;

	Vector2 targetV2;

	General general;

	List<APoint> debugHasBeenOpenListed = new List<APoint>();

	// Use this for initialization
	void Awake () {
		this.general = this.GetComponent<General>();
	}

	public void Reset() {
		this.aPoints.Clear ();
		this.debugHasBeenOpenListed.Clear();
		this.RefreshPointList ();

		Debug.Log ("Astar point count: " + this.aPoints.Count);
		this.CalculateNeighboursForStationaryPoints ();

	}
	public void RefreshPointList() {
		foreach (Circle c in this.general.circles) {
			foreach (WallPoint w in c.wallPoints) {
				// isInner 1 marks the point on the inside of the wall; the outer point (0) is only
				// added when HasConnection reports a link.
				this.aPoints.Add (new APoint (w.attackPointInside,c, w, 1));

				if (w.HasConnection () > 0) {
					this.aPoints.Add (new APoint (w.attackPointOutside,c, w, 0));
				}
			}
		}
		this.aPointCount = this.aPoints.Count;
	}
	void OnDrawGizmos(){
	}
	public APoint FindAPointWithPos(Vector2 tpos) {
		foreach (APoint p in this.aPoints) {
			if ((p.currentPos - tpos).magnitude < 0.2f) {
				return p;
			}
		}
		return null;

	}

	public void CalculateNeighboursForStationaryPoints() {
		foreach (APoint p in this.aPoints) {
			CalculateNeighbourForWallPoint (p);
		}

	}


	public void CalculateNeighbourForWallPoint(APoint tpoint) {
		float tDist = 0;
		APoint p;
		// An inner node links to its own outer node, if the wall connects, and to every other
		// inner node of the same circle, with the whole distance charged to this circle's side.
		if (tpoint.isInner == 1) {
			if (tpoint.wallpoint.HasConnection () > 0) {
				p = this.FindAPointWithPos (tpoint.wallpoint.attackPointOutside);

				tDist = Vector2.Distance (tpoint.currentPos, p.currentPos);
				tpoint.AddNeighbour (p, tDist, 0);
			}

			foreach (WallPoint w in tpoint.circle.wallPoints) {
				if (w != tpoint.wallpoint) {
					p = this.FindAPointWithPos (w.attackPointInside);
					tDist = Vector2.Distance (tpoint.currentPos, p.currentPos);
					tpoint.AddNeighbour (p, tDist, 0);
				}
			}
		}
		if (tpoint.isInner == 0) {
			p = this.FindAPointWithPos (tpoint.wallpoint.attackPointInside);
			tDist = Vector2.Distance (tpoint.currentPos, p.currentPos);
			tpoint.AddNeighbour (p, tDist, 0);
			// The crossing edge goes to the outer node of the wall facing back, in the opposite
			// direction, on the connected circle. Its length is split half and half, so
			// CostBetweenPoints charges each half at its own circle's speed factor.
			Circle c2 = tpoint.circle.ConnectedCircleInDirection (tpoint.wallpoint.circleAreaToSplit);
			WallPoint w2 = c2.wallPoints [this.general.OppositeDirection (tpoint.wallpoint.circleAreaToSplit)];

			p = this.FindAPointWithPos (w2.attackPointOutside);
			tDist = Vector2.Distance (tpoint.currentPos, p.currentPos);
			tpoint.AddNeighbour (p, 0.5f * tDist, 0.5f * tDist);
		}
	}

	public void CalculateNeighbourForNonWallPoint(APoint tpoint) {
		float tDist = 0;
		APoint p;
		if (tpoint.isInner == 1) {
			foreach (WallPoint w in tpoint.circle.wallPoints) {
				p = this.FindAPointWithPos (w.attackPointInside);
				tDist = Vector2.Distance (tpoint.currentPos, p.currentPos);
				tpoint.AddNeighbour (p, tDist, 0);
			}
		}
		if (tpoint.isInner == 0) {
			// An outer start or target uses the wall it lies beyond. Its crossing edge is charged
			// a quarter on this side and half on the far side, three quarters of the straight
			// distance in all.
			WallPoint ourWallPoint = tpoint.circle.WallPointTowardsAPointOutsideOfTheInnerCircle(tpoint.currentPos);
			if (ourWallPoint == null) {
				Debug.LogError("Ourwallpoint null!");
			}
			p = this.FindAPointWithPos (ourWallPoint.attackPointOutside);
			if (p == null) {
				Debug.LogError("P = null. ourWallpoint: "+ourWallPoint.currentPos + " attpointOutside: "+ ourWallPoint.attackPointOutside + "  tpoint: "+ tpoint.currentPos);
			}
			tDist = Vector2.Distance (tpoint.currentPos, p.currentPos);
			tpoint.AddNeighbour (p, tDist, 0);

			Circle c2 = tpoint.circle.ConnectedCircleInDirection (ourWallPoint.circleAreaToSplit);
			WallPoint w2 = c2.wallPoints [this.general.OppositeDirection (ourWallPoint.circleAreaToSplit)];

			p = this.FindAPointWithPos (w2.attackPointOutside);
			tDist = Vector2.Distance (tpoint.currentPos, p.currentPos);
			tpoint.AddNeighbour (p, 0.25f * tDist, 0.5f * tDist);
		}
	}
	public List<Vector2> Search (Vector2 startV2, Vector2 newTargetV2, Player tplayer) {
		targetV2 = newTargetV2;
		// Returns null, not an empty list, when start and target coincide.
		if (startV2 == targetV2)
			return null;
		APoint p;

		Circle startCircle = this.general.CircleWithPoint (startV2.x, startV2.y, 0f);
		Circle targetCircle = this.general.CircleWithPoint (targetV2.x, targetV2.y, 0f);
		if (startCircle == null) {
			Debug.LogWarning ("Astar startpoint circle null");
			startCircle = this.general.ClosestCircleToPoint (startV2.x, startV2.y);
		}
		if (targetCircle == null) {
			Debug.LogWarning ("Astar targetpoint circle null");
			return null;
		}
		// When start and target share both the circle and the area, no graph is needed and the
		// path is just the target.
		if (startCircle == targetCircle) {
			if (startCircle.AreaWithPoint (startV2.x, startV2.y, 1) == targetCircle.AreaWithPoint (targetV2.x, targetV2.y, 1)) {
				var sP = new List<Vector2> ();
				sP.Add (targetV2);
				return sP;
			}
		}
		APoint startPoint = new APoint (startV2,startCircle, null, this.IsPointInner(startCircle, startV2));
		APoint targetPoint = new APoint (targetV2,targetCircle, null, this.IsPointInner(targetCircle, targetV2));
		CalculateNeighbourForNonWallPoint (startPoint);
		CalculateNeighbourForNonWallPoint (targetPoint);


		// CalculateNeighbourForNonWallPoint only gives the target outgoing edges. Each of those
		// neighbours therefore gets a reverse edge to the target with the two side distances
		// swapped, which makes the target reachable.
		for (int t = 0; t < targetPoint.neighbours.Count; t++) {
			targetPoint.neighbours [t].AddNeighbour (targetPoint, targetPoint.neighbourDistancesTheirSide[t], targetPoint.neighbourDistancesOurSide[t]);
		}

		this.openList.Clear ();
		this.closedList.Clear ();

		this.openList.Add (startPoint);
		startPoint.aStarG = 0;

		// Caps the iterations at the graph size; a search that closes that many nodes without
		// reaching the target counts as failed.
		int errorTimer = aPointCount;



		float newF;
		int pathFound = 0;
		while (errorTimer > 0) {
			errorTimer--;
			APoint cPoint = this.BestOpenListPoint ();
			this.openList.Remove (cPoint);
			this.closedList.Add (cPoint);
			for (int i = 0; i < cPoint.neighbours.Count; i++) {
				APoint tPoint = cPoint.neighbours [i];
				if (this.closedList.Contains (tPoint))
					continue;
				if (!this.openList.Contains (tPoint)) {
					this.openList.Add (tPoint);
					tPoint.aStarParent = cPoint;
					tPoint.aStarH = this.Heuristic (tPoint);


					// Passing i, the neighbour's index in cPoint's lists, lets CostBetweenPoints
					// read the matching side distances.
					tPoint.aStarG = tPoint.aStarParent.aStarG + this.CostBetweenPoints (tPoint.aStarParent,tPoint, i,tplayer );
					tPoint.aStarF = tPoint.aStarG + tPoint.aStarH;

				} else {
					// newF holds a tentative G, not an F; the node is re-parented only when
					// reaching it through cPoint is cheaper.
					newF = cPoint.aStarG + this.CostBetweenPoints (cPoint,tPoint, i,tplayer );

					if (newF < tPoint.aStarG) {

						tPoint.aStarParent = cPoint;
						tPoint.aStarG = newF;
						tPoint.aStarF = tPoint.aStarH + tPoint.aStarG;
					}
				}
			}
			// The search ends when the target is taken from the open list, not when it is first
			// reached.
			if (this.closedList.Contains (targetPoint)) {
				pathFound = 1;
				break;
			}
			if (this.openList.Count <= 0) {
				
				Debug.Log ("Didnt find path because openlist is empty");
				pathFound = 0;
				break;
			}



		}
		if (pathFound == 0) {
			Debug.Log ("Astar didn't find path. Errortimer: " + errorTimer);
			CleanStartAndTargetPoints (startPoint, targetPoint);
			return null;
		}
		//now the path is made; build it.


		List<Vector2> sP2 = new List<Vector2> ();
		errorTimer = aPointCount;
		// Walks the parent links back from the target and inserts each at the front, so the list
		// runs from start to target; e.g. start→A→B→target yields [start, A, B, target].
		p = targetPoint;

		sP2.Add (p.currentPos);
		int TargetPointFound = 0;
		while (errorTimer > 0) {
			errorTimer--;
			if (p == null) {
				Debug.Log ("Backwards point null!");
				break;
			}
			if (p.aStarParent == null) {
				Debug.Log ("Backwards astarparent null!");
				break;
			}
			p = p.aStarParent;
			sP2.Insert (0, p.currentPos);
			if (p == startPoint) {
				TargetPointFound = 1;
				break;
			}
		}
		if (TargetPointFound == 0) {
			Debug.Log ("Astar path construction didn't work");
			CleanStartAndTargetPoints (startPoint, targetPoint);
			return null;
		}


		CleanStartAndTargetPoints (startPoint, targetPoint);
		return sP2;
	}

	/// <summary>
	/// Unlinks the temporary nodes so the next Search sees only the stationary edges; the target
	/// links come out of all three parallel lists at the same index.
	/// </summary>
	void CleanStartAndTargetPoints(APoint startPoint, APoint targetPoint) {
		foreach (APoint p in startPoint.neighbours) {
			p.neighbours.Remove (startPoint);
		}
		foreach (APoint p in targetPoint.neighbours) {
			int i = p.neighbours.IndexOf (targetPoint);
			p.neighbours.RemoveAt (i);
			p.neighbourDistancesOurSide.RemoveAt (i);
			p.neighbourDistancesTheirSide.RemoveAt (i);
		}
	}

	APoint BestOpenListPoint() {
		// Any real F beats 1e10; returns null when the open list is empty.
		float bestF = 10000000000;
		APoint tpoint = null;
		foreach (APoint p in this.openList) {
			if (p.aStarF < bestF) {
				bestF = p.aStarF;
				tpoint = p;
			}
		}
		return tpoint;
	}

	float Heuristic(APoint p) {
		// Manhattan distance to the target, plus 12 when the node's circle has
		// hasBeenOwnedMyPlayer1 at 0; e.g. a node at (3,4) with target (0,0) scores 7, or 19 in
		// such a circle.
		float xDist = Mathf.Abs(p.currentPos.x - targetV2.x) ;
		float yDist = Mathf.Abs(p.currentPos.y - targetV2.y) ;


		float h = xDist + yDist;

		if (p.circle.hasBeenOwnedMyPlayer1 == 0) {
			h += 12;
		}
		return h;

	}

	float CostBetweenPoints(APoint p1, APoint p2, int p2Index, Player tplayer) {
		float cost = 0;


		// Distance is divided by speedFactor, so faster terrain costs less. An edge between
		// circles is charged per side; e.g. halves of 4 on speed factors 2 and 1 cost 2 + 4 = 6.
		if (p1.circle == p2.circle) {
			cost += p1.neighbourDistancesOurSide [p2Index]/ p1.circle.terrainType.speedFactor;
		} else {
			cost += p1.neighbourDistancesOurSide [p2Index]/ p1.circle.terrainType.speedFactor;
			cost += p1.neighbourDistancesTheirSide[p2Index]/ p2.circle.terrainType.speedFactor;
		}

		// The inner and outer nodes of one wall share a wallpoint, so passing through a wall held
		// by another player's thing adds that thing's pathFindingPenalty.
		if (p1.wallpoint == p2.wallpoint) {
			if (p1.wallpoint.thing != null) {
				if (p1.wallpoint.thing.player != tplayer) {
					cost += p1.wallpoint.thing.thingType.pathFindingPenalty;
				}
			}
		}
		return cost;
	}

	int IsPointInner(Circle c, Vector2 v2) {
		return (c.PointIsInCircleNoConnections (v2.x, v2.y, 0f));
	}
}

/// <summary>
/// A graph node whose neighbours and two distance lists line up by index; AddNeighbour appends to
/// all three together to keep them aligned.
/// </summary>
public class APoint
{
	public Vector2 currentPos;
	public Circle circle;
	public WallPoint wallpoint;
	public int isInner;
	public float aStarF;
	public float aStarG;
	public float aStarH;
	public APoint aStarParent;
	public List<APoint> neighbours = new List<APoint>();
	public List<float> neighbourDistancesOurSide = new List<float>();
	public List<float> neighbourDistancesTheirSide = new List<float>();

	public APoint(Vector2 tcurrentPos, Circle tcircle, WallPoint twallPoint, int tisInner) {
		this.currentPos = tcurrentPos;
		this.circle = tcircle;
		this.wallpoint = twallPoint;
		this.isInner = tisInner;
		this.aStarParent = null;
	}
	public void AddNeighbour(APoint tpoint, float distOurSide, float distTheirSide) {
		this.neighbours.Add (tpoint);
		this.neighbourDistancesOurSide.Add (distOurSide);
		this.neighbourDistancesTheirSide.Add (distTheirSide);
	}
}
