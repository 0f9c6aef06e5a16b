// A stand-in for the Unity engine: assets, written from the project's calls. Not the engine's
// code. No asset files and no GPU: sprites are blank placeholders with a name, textures keep their
// pixels in memory.
using System;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class TextAsset : Object {
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	// Pixels are stored row by row, rows counted from the bottom.
	public class Texture2D : Texture {
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		// Reads outside the texture are clamped to its edge.
		public Color GetPixel(int x, int y) { return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color color) {
			if(x >= 0 && y >= 0 && x < width && y < height)
				pixels[y * width + x] = color;
		}
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
			Color[] block = new Color[blockWidth * blockHeight];
			for(int j = 0; j<blockHeight; j++)
				Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }
		// Uploads to the GPU in the engine; with none here the pixels are already in place.
		public void Apply() { }
	}

	public class Mesh : Object {
		Vector3[] m_vertices = new Vector3[0], m_normals = new Vector3[0];
		Vector2[] m_uv = new Vector2[0];
		int[] m_triangles = new int[0];

		// Arrays go in and come out as copies, so a copied mesh never shares them.
		public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = (int[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])m_normals.Clone(); } }
		public Bounds bounds { get; private set; }

		public void Clear() {
			m_vertices = m_normals = new Vector3[0];
			m_uv = new Vector2[0];
			m_triangles = new int[0];
		}
		// Reorders the data for the GPU in the engine; the order here is already final.
		public void Optimize() { }

		public void RecalculateBounds() {
			if(m_vertices.Length == 0) {
				bounds = new Bounds();
				return;
			}
			Vector3 min = m_vertices[0], max = m_vertices[0];
			foreach(Vector3 v in m_vertices) {
				min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
				max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}

		// Each vertex takes the normalized sum of the normals of the triangles it is part of.
		public void RecalculateNormals() {
			m_normals = new Vector3[m_vertices.Length];
			for(int i = 0; i + 2<m_triangles.Length; i += 3) {
				Vector3 a = m_vertices[m_triangles[i]];
				Vector3 n = Vector3.Cross(m_vertices[m_triangles[i + 1]] - a, m_vertices[m_triangles[i + 2]] - a);
				for(int k = 0; k<3; k++)
					m_normals[m_triangles[i + k]] += n;
			}
			for(int i = 0; i<m_normals.Length; i++)
				if(m_normals[i].magnitude > 0)
					m_normals[i] = m_normals[i] * (1 / m_normals[i].magnitude);
		}
	}

	public class Shader : Object {
		// Only the engine's built-in shader that the project asks for is known.
		public static Shader Find(string name) { return name == "Diffuse" ? new Shader { name = name } : null; }
	}

	public class Material : Object {
		public Material(Shader shader) { this.shader = shader; }
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
	}
}
