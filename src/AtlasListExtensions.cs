using UnityEngine;
using System.Collections.Generic;

public static class AtlasListExtensions {
	
	public static void SetDefaultRotations(this List<AtlasElement> elements) {
		for(int i = 0; i<elements.Count; i++)
			elements[i].SetDefault();
	}
	
	/// <summary>
	/// The rects go, in order, to the elements that have a texture: the ones that were packed.
	/// </summary>
	public static void SetAllPositions(this List<AtlasElement> elements, Rect[] positions) {
		int k = 0;
		for(int i = 0; i<elements.Count; i++)
			if(elements[i].texture)
				elements[i].position = positions[k++];
	}
}
