/*
 * Rebuilds atlas elements from an atlas texture and a text asset with one encoded line per
 * element, and exposes per-line encode and decode helpers that delegate to Generic. Each decoded
 * line supplies a name, a rectangle and a rotation flag, and its pixels are copied out of the
 * atlas into a new texture of the rectangle's size.
 */
using UnityEngine;
using Talvolor;

public class AtlasBase {
	public static AtlasElement[] GetElements(Texture2D atlas, TextAsset codings) {
		string[] codingLines = codings.text.Split('\n');
		AtlasElement[] parts = new AtlasElement[codingLines.Length];

		for(int i=0; i<parts.Length; i++) {
			parts[i] = DecodeLine(codingLines[i]);
			// The texture has to exist before SetPixels, which writes into it and then rebuilds
			// the rotated copy.
			parts[i].texture = new Texture2D((int)parts[i].position.width, (int)parts[i].position.height, TextureFormat.ARGB32, false);
			// Stored y counts from the top while GetPixels counts from the bottom, so the row is
			// flipped: in a 256-high atlas a 32-high part at y 0 is read from row 224.
			parts[i].SetPixels(atlas.GetPixels((int)parts[i].position.x, atlas.height - (int)parts[i].position.y - (int)parts[i].position.height, (int)parts[i].position.width, (int)parts[i].position.height));
		}

		return parts;
	}

	public static string EncodeLine(AtlasElement element) {
		return Generic.TexturePartEncode(element.name, element.position, element.isRotated);
	}

	public static AtlasElement DecodeLine(string codingLine) {
		string name;
		Rect position;
		bool isRotated;
		
		Generic.TexturePartDecode(codingLine, out name, out position, out isRotated);

		return new AtlasElement(null, name, position, isRotated);
	}

	public static string GetTextureName(string codingLine) {
		return Generic.GetId(codingLine);
	}

	public static Rect GetPosition(string codingLine) {
		return Generic.GetRect(codingLine);
	}

	public static bool GetIsRotated(string codingLine) {
		return Generic.GetRotated(codingLine);
	}
}
