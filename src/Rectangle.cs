using System;

/// <summary>
/// An int rectangle: x and y of its corner, then its width and height.
/// </summary>
[Serializable]
public struct Rectangle {
	public int x, y, width, height;

	public Rectangle(int x, int y, int width, int height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
}
