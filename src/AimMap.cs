/*
 * Precomputes line-of-sight tables on a small grid. One 12×12 circle tile has its cells open
 * within radius 5 of the centre, plus four 2×2 gaps at the middle of its edges, and it is tiled
 * into a 24×24 wall map. For the origin (x, y) in the first tile, maps[0] records which cells of
 * the tile to its right CanAim can reach, and maps[1] which cells of the tile above.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AimMap
{
	public int x;
	public int y;
	private int size;
	private int radius;
	public bool[,] oneCircleWalls;
	public bool[,] walls;
	public List<bool[,]> maps = new List<bool[,]>();
	private float errorTimerX;
	private float speed;

	public AimMap(int tx, int ty) {
		this.size = 12;
		this.radius = 5;
		this.speed = 0.1f;
		this.errorTimerX = 4 * this.size / speed;
		this.x = tx;
		this.y = ty;

		this.oneCircleWalls = new bool[this.size,this.size];
		Vector2 center = new Vector2 (this.size / 2.0f-0.5f, this.size / 2.0f-0.5f);
		for (int x = 0; x < this.size; x++) {
			for (int y = 0; y < this.size; y++) {
				if (Vector2.Distance (new Vector2 (x, y), center) <= this.radius) {
					this.oneCircleWalls [x, y] = false;
				} else {
					this.oneCircleWalls [x, y] = true;
				}
			}
		}
		this.oneCircleWalls [0, 5] = false;
		this.oneCircleWalls [0, 6] = false;
		this.oneCircleWalls [1, 5] = false;
		this.oneCircleWalls [1, 6] = false;

		this.oneCircleWalls [5, 0] = false;
		this.oneCircleWalls [6, 0] = false;
		this.oneCircleWalls [5, 1] = false;
		this.oneCircleWalls [6, 1] = false;

		this.oneCircleWalls [5, 10] = false;
		this.oneCircleWalls [6, 10] = false;
		this.oneCircleWalls [5, 11] = false;
		this.oneCircleWalls [6, 11] = false;

		this.oneCircleWalls [10, 5] = false;
		this.oneCircleWalls [10, 6] = false;
		this.oneCircleWalls [11, 5] = false;
		this.oneCircleWalls [11, 6] = false;
		// Three copies fill the quadrants at (0,0), (12,0) and (0,12); the (12,12) quadrant keeps
		// bool's default false, so it is open.
		this.walls = new bool[this.size*2,this.size*2];
		for (int x = 0; x < this.size; x++) {
			for (int y = 0; y < this.size; y++) {
				this.walls [x, y] = this.oneCircleWalls [x, y];
			}
		}
		for (int x = this.size; x < 2*this. size; x++) {
			for (int y = 0; y < this.size; y++) {
				this.walls [x, y] = this.oneCircleWalls [x-this.size, y];
			}
		}
		for (int x = 0; x < this.size; x++) {
			for (int y = this.size; y < 2*this.size; y++) {
				this.walls [x, y] = this.oneCircleWalls [x, y-this.size];
			}
		}

		int n = 0;
		this.maps.Add (new bool[this.size,this.size]);
		for (int i = 0; i < this.size; i++) {
			for (int k = 0; k < this.size; k++) {
				// Here x and y are the fields set from tx and ty, because the loop variables of
				// the same names are out of scope.
				this.maps [n] [i, k] = this.CanAim (x, y, n, this.size + i, k);
			}
		}
		n = 1;
		this.maps.Add (new bool[this.size,this.size]);
		for (int i = 0; i < this.size; i++) {
			for (int k = 0; k < this.size; k++) {
				this.maps [n] [i, k] = this.CanAim (x, y, n, i, this.size + k);
			}
		}

	}
	bool CanAim(int x, int y, int n, int i, int k){
		float xx = x;
		float yy = y;
		Vector2 v2 = new Vector2 (i, k);
		Vector2 pos = new Vector2 (xx, yy);
		Vector2 dif = v2 - pos;
		// Steps 0.1 units at a time along the straight line and fails on the first wall cell
		// entered. E.g. from (5,5) to (14,5), the path passes through the edge-gap cells 11 to 13
		// on row 5 and succeeds.
		Vector2 moveV2 = dif / dif.magnitude * speed;
		float errorTimer = errorTimerX;

		while (Vector2.Distance(v2, pos) > 1) {
			errorTimer++;
			if(errorTimer<0){
				Debug.LogError("Aimmap error");
				return true;
			}
			pos += moveV2;
			if(this.walls[Mathf.FloorToInt(pos.x),Mathf.FloorToInt(pos.y)] == true){
				return false;
			}
		}
		return true;
	}
}
