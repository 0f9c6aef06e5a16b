using System;
using UnityEngine;

/// <summary>
/// Keeps both a Rectangle and separate int fields, as SPoint does; the ints are the value that counts.
/// </summary>
[Serializable]
public class SRectangle {
	[SerializeField]
	private Rectangle m_struct;
	[SerializeField]
	private int m_x, m_y, m_width, m_height;

	public SRectangle(int x, int y, int width, int height) {
		m_x = x;
		m_y = y;
		m_width = width;
		m_height = height;
		m_struct = new Rectangle(x, y, width, height);
	}

	public int x { get { m_struct.x = m_x; return m_x; } set { m_struct.x = m_x = value; } }
	public int y { get { m_struct.y = m_y; return m_y; } set { m_struct.y = m_y = value; } }
}
