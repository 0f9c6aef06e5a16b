/*
 * Wraps a Point in a Unity-serializable class, storing the coordinates as two serialized ints next
 * to the struct. The ints are the source of truth: every getter copies them into the struct before
 * returning, so a value restored from serialization reaches the Point. Implicit conversions build
 * an SPoint from points, rectangles and vectors.
 */
using System;
using UnityEngine;

[Serializable]
public class SPoint {
	[SerializeField]
	private Point m_struct;
	[SerializeField]
	private int m_x, m_y;
	
	public SPoint() {
		m_struct = default(Point);
	}

	public SPoint(int x, int y) {
		m_x = x;
		m_y = y;
		m_struct = new Point(x, y);
	}

	public SPoint(float x, float y) {
		// The casts truncate toward zero, so 2.9 becomes 2.
		m_x = (int)x;
		m_y = (int)y;
		m_struct = new Point(x, y);
	}

	public Point point { get { m_struct.x = m_x; m_struct.y = m_y; return m_struct; } }

	public int x { get { m_struct.x = m_x; return m_x; } set { m_struct.x = m_x = value; } }
	public int y { get { m_struct.y = m_y; return m_y; } set { m_struct.y = m_y = value; } }

	public static implicit operator SPoint(Point c) { return new SPoint(c.x, c.y); }
	public static implicit operator SPoint(Rectangle c) { return new SPoint(c.x, c.y); }
	public static implicit operator SPoint(SRectangle c) { return new SPoint(c.x, c.y); }
	public static implicit operator SPoint(Vector2 c) { return new SPoint(c.x, c.y); }
	/// <summary>
	/// Only x and y are taken from a Vector3, so z is dropped.
	/// </summary>
	public static implicit operator SPoint(Vector3 c) { return new SPoint(c.x, c.y); }
}
