/*
 * Holds one atlas entry: a source texture, a name, a placement rectangle and a rotation flag.
 * Whenever the flag is set, the texture getter returns a copy rotated by 90 degrees, which is
 * rebuilt whenever the source texture or its pixels change. RotateImage and RotatePosition toggle
 * the flag and swap width and height separately, and SetDefault applies both to return a rotated
 * element to its upright state.
 */
using UnityEngine;

public sealed class AtlasElement {
	private Texture2D m_texture, m_rotatedTexture;
	private string m_name;
	private Rect m_position;
	private bool m_isRotated;
	
	public AtlasElement() : this(null, string.Empty, new Rect(), false) { }
	public AtlasElement(Texture2D texture, string name, Rect position) : this(texture, name, position, false) { }
	public AtlasElement(Texture2D texture, string name, Rect position, bool isRotated) {
		m_isRotated = isRotated;
		
		this.texture = texture;
		this.name = name;
		this.position = position;
	}
	
	public Texture2D texture {
		get {
			// The rotated copy is built lazily, so it is still created if the flag was set while
			// it was missing.
			if(isRotated) {
				if(!m_rotatedTexture)
					CreateRotatedTexture();
				return m_rotatedTexture;
			}
			return m_texture;
		}
		set {
			if(m_texture == value)
				return;
			// Assigning the rotated copy back, as the getter may return it, is ignored so the
			// source is not replaced by its own rotation.
			if(m_rotatedTexture == value)
				return;
			
			Atlas.DestroyTexture(m_texture);
			m_texture = value;
			
			Atlas.DestroyTexture(m_rotatedTexture);
			CreateRotatedTexture();
		}
	}
	
	public string name {
		get {
			return m_name;
		}
		set {
			if(m_name == value)
				return;
			
			m_name = value;
		}
	}
	
	public Rect position {
		get {
			return m_position;
		}
		set {
			if(m_position == value)
				return;
			
			m_position = value;
		}
	}
	
	public bool isRotated {
		get {
			return m_isRotated;
		}
	}
	
	public void SetPixels(Color[] pixels) {
		m_texture.SetPixels(pixels);
		m_texture.Apply();
		
		Atlas.DestroyTexture(m_rotatedTexture);
		CreateRotatedTexture();
	}
	
	public void SetDefault() {
		if(m_isRotated) {
			RotateImage();
			RotatePosition();
		}
	}
	
	public void Dispose() {
		Atlas.DestroyTexture(m_texture);
		Atlas.DestroyTexture(m_rotatedTexture);
	}
	
	public void RotateImage() {
		m_isRotated = !m_isRotated;
	}
	
	public void RotatePosition() {
		m_position = new Rect(m_position.x, m_position.y, m_position.height, m_position.width); 
	}
	
	private void CreateRotatedTexture() {
		if(m_texture) {
			m_rotatedTexture = new Texture2D(m_texture.height, m_texture.width);
			
			// Source pixel (j, i) moves to (i, width-1-j); in a 4x2 texture, pixel (0,0) lands at
			// (0,3) of the 2x4 result.
			for(int i = 0; i<m_texture.height; i++) {
				for(int j = 0; j<m_texture.width; j++) {
					m_rotatedTexture.SetPixel(i, m_texture.width - 1 - j, m_texture.GetPixel(j, i));
				}
			}
			
			m_rotatedTexture.Apply();
			m_rotatedTexture.name = m_texture.name;
		}
	}
	
	/// <summary>
	/// An element converts to true only when its current texture (rotated or not) exists, while the
	/// true and false operators below test only for a null reference.
	/// </summary>
	public static explicit operator bool(AtlasElement a) {
		return a.texture;
	}
	
	public static bool operator !(AtlasElement a) {
		return !a.texture;
	}
	
	public static bool operator true(AtlasElement a) {
		return a != null;
	}
	
	public static bool operator false(AtlasElement a) {
		return a == null;
	}
}
