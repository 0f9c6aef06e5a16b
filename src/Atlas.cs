/*
 * Packs a list of atlas elements into a single atlas layout and writes the resulting rectangles
 * back onto the elements. The automatic overload tries every packing method from 1 to 7 at every
 * size from 32 to 4096 and keeps the combination with the smallest average side length. It then
 * packs once more with that choice. Only elements that have a texture are passed to the packers,
 * and rotations are reset to their defaults before each attempt, so every trial starts from the
 * same state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class Atlas {
	
	public static void DestroyTexture(Texture2D texture) {
		texture = null;
	}
	
	public static void PackTextures(ref List<AtlasElement> elements, out int usedMethod, out int usedSize, int spacing, out Point atlasSize) {
		atlasSize = Point.zero;
		usedMethod = 0;
		usedSize = 32;
		
		if(elements == null || elements.Count == 0)
			return;
		
		Rect[] packRects = null;
		int[] possiblemethods = new int[] { 0, 1, 2, 3, 4, 5, 6, 7 };
		int[] possiblesizes = new int[] { 32, 64, 128, 256, 512, 1024, 2048, 4096 };
		float lowestMag = -1;
		// Method 0 means that no method was found, so the search starts at 1. A result replaces
		// the current one only if its magnitude is strictly smaller, so ties keep the earlier
		// method and size.
		for(int i = 1; i<possiblemethods.Length; i++) {
			for(int j = 0; j<possiblesizes.Length; j++){
				AtlasListExtensions.SetDefaultRotations(elements);
				packRects = GetPackRects(ref elements, possiblemethods[i], possiblesizes[j], spacing, out atlasSize);
				if(packRects == null)
					continue;
				
				float sizeMag = SizeMagnitude(atlasSize);
				
				if(usedMethod == 0) {
					usedMethod = possiblemethods[i];
					// usedSize holds an index into possiblesizes here and is turned into a pixel
					// size only after the search ends.
					usedSize = j;
					lowestMag = sizeMag;
				} else {
					if(sizeMag < lowestMag) {
						usedMethod = possiblemethods[i];
						usedSize = j;
						lowestMag = sizeMag;
					}
				}
			}
		}
		
		AtlasListExtensions.SetDefaultRotations(elements);
		if(usedMethod == 0) {
			atlasSize = Point.zero;
			Debug.Log("Either something went wrong or textures don't fit in the package!");
			return;
		}
		usedSize = possiblesizes[usedSize];
		
		
		// The last trial may not be the winner, so the chosen layout is computed again before
		// positions are assigned.
		packRects = GetPackRects(ref elements, usedMethod, usedSize, spacing, out atlasSize);
		if(packRects != null)
			AtlasListExtensions.SetAllPositions(elements, packRects);
		else
			Debug.Log("Either something went wrong or textures don't fit in the package!");
	}
	
	public static void PackTextures(ref List<AtlasElement> elements, int method, int maxSize, int spacing, out Point atlasSize) {
		atlasSize = Point.zero;
		if(elements == null || elements.Count == 0)
			return;
		
		Rect[] packRects = null;
		// Method 0 stands for "no method" in both overloads, so nothing is packed.
		if(method == 0)
			return;
		
		AtlasListExtensions.SetDefaultRotations(elements);
		packRects = GetPackRects(ref elements, method, maxSize, spacing, out atlasSize);
		if(packRects != null)
			AtlasListExtensions.SetAllPositions(elements, packRects);
		else
			Debug.Log("Either something went wrong or textures don't fit in the package!");
	}
	
	private static Rect[] GetPackRects(ref List<AtlasElement> elements, int method, int size, int spacing, out Point atlasSize) {
		switch(method) {
		case 1:
			return AtlasPacker.Pack_MethodA(GetContainedElements(elements), size, spacing, out atlasSize);
		case 2:
			return AtlasPacker.Pack_MethodC(GetContainedElements(elements), size, spacing, out atlasSize);
		// Methods 3 and up map to variants 0 and up of Pack_MethodD, so method 7 passes variant 4.
		default:
			return AtlasPacker.Pack_MethodD(GetContainedElements(elements), size, method - 3, spacing, out atlasSize);
		}
	}
	
	private static AtlasElement[] GetContainedElements(List<AtlasElement> elements) {
		List<AtlasElement> containedElements = new List<AtlasElement>();
		
		for(int i = 0; i<elements.Count; i++)
			if(elements[i].texture)
				containedElements.Add(elements[i]);
		
		return containedElements.ToArray();
	}

	/// <summary>
	/// Gives the mean of width and height, for example (512 + 256) * 0.5 = 384, which is used to
	/// rank candidate atlases.
	/// </summary>
	public static float SizeMagnitude(Point size) {
		return (size.x + size.y) * 0.5f;
	}
}
