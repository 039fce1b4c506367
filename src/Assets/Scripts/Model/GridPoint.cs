/*
 * Integer grid cell with value equality on x and y, so points can be compared with Equals and used
 * as hash keys.
 */
using UnityEngine;

public class GridPoint {

	public GridPoint ()
	{
		x = 0;
		y = 0;
	}

	public GridPoint(int x,int y){
		this.x = x;
		this.y = y;
	}

	public GridPoint(GridPoint origin){
		x = origin.x;
		y = origin.y;
	}

	public int x{ get; set; }
	public int y{ get; set;}

	public override string ToString ()
	{
		return string.Format ("[GridPoint: x={0}, y={1}]",x,y);
	}
	
	public Vector2 ConvertToPixel(float cellSize){
		// Cells are 1-based and the axes swap: y drives pixel x and x drives pixel y. For example,
		// GridPoint(3,1) with cellSize 100 gives (0, 200).
		return new Vector2((y -1) * cellSize ,(x -1) * cellSize);
	}
	public override int GetHashCode ()
	{
		// The hash is x + y, so (1,2) and (2,1) share a hash, but Equals still tells them apart.
		int hash = x;
		return hash.GetHashCode() + y.GetHashCode();
	}

	public override bool Equals (object obj)
	{
		if (obj == null){
			return false;
		}

		GridPoint point = obj as GridPoint;
		if(point == null){
			return false;
		}

		return x == point.x && y == point.y;
	}
	

}
