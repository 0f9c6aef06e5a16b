using System;

/// <summary>
/// An int point; float coordinates are truncated toward zero.
/// </summary>
[Serializable]
public struct Point {
	public int x, y;

	public Point(int x, int y) {
		this.x = x;
		this.y = y;
	}

	public Point(float x, float y) : this((int)x, (int)y) { }

	public static Point zero { get { return new Point(0, 0); } }
}
