using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Packs the elements' textures into a square of size by size. The rects count x and y from the
/// atlas's top left and come back in the elements' order, or null when not all of them fit. Each
/// texture is packed grown by spacing in a square grown by spacing, so the rects stay spacing apart
/// and inside size.
/// </summary>
public static class AtlasPacker {
	
	/// <summary>
	/// Shelves: left to right in rows; a full row starts the next under its tallest element.
	/// </summary>
	public static Rect[] Pack_MethodA(AtlasElement[] elements, int size, int spacing, out Point atlasSize) {
		Rect[] rects = new Rect[elements.Length];
		int bin = size + spacing, x = 0, y = 0, rowHeight = 0;
		for(int i = 0; i<elements.Length; i++) {
			int w = elements[i].texture.width + spacing, h = elements[i].texture.height + spacing;
			if(x + w > bin) {
				x = 0;
				y += rowHeight;
				rowHeight = 0;
			}
			if(x + w > bin || y + h > bin)
				return Fail(out atlasSize);
			rects[i] = new Rect(x, y, w - spacing, h - spacing);
			x += w;
			rowHeight = Math.Max(rowHeight, h);
		}
		return Done(rects, out atlasSize);
	}
	
	/// <summary>
	/// Skyline: the filled depth of every column; each element goes where its far edge comes out
	/// smallest, then furthest left.
	/// </summary>
	public static Rect[] Pack_MethodC(AtlasElement[] elements, int size, int spacing, out Point atlasSize) {
		Rect[] rects = new Rect[elements.Length];
		int bin = size + spacing;
		int[] skyline = new int[bin];
		for(int i = 0; i<elements.Length; i++) {
			int w = elements[i].texture.width + spacing, h = elements[i].texture.height + spacing;
			int bestX = -1, bestY = int.MaxValue;
			for(int x = 0; x + w <= bin; x++) {
				int y = 0;
				for(int k = x; k<x + w; k++)
					y = Math.Max(y, skyline[k]);
				if(y + h <= bin && y < bestY) {
					bestX = x;
					bestY = y;
				}
			}
			if(bestX < 0)
				return Fail(out atlasSize);
			for(int k = bestX; k<bestX + w; k++)
				skyline[k] = bestY + h;
			rects[i] = new Rect(bestX, bestY, w - spacing, h - spacing);
		}
		return Done(rects, out atlasSize);
	}
	
	/// <summary>
	/// Free rectangles (max-rects): each element, upright or turned a quarter, goes into the free
	/// rectangle that the option's rule scores best: 0 best short side fit, 1 best long side fit,
	/// 2 best area fit, 3 bottom-left (the smallest y, then x), 4 contact point. An element placed
	/// turned is turned itself, so that its texture and flag match its rect.
	/// </summary>
	public static Rect[] Pack_MethodD(AtlasElement[] elements, int size, int option, int spacing, out Point atlasSize) {
		Rect[] rects = new Rect[elements.Length];
		int bin = size + spacing;
		List<Rectangle> free = new List<Rectangle> { new Rectangle(0, 0, bin, bin) };
		List<Rectangle> used = new List<Rectangle>();
		for(int i = 0; i<elements.Length; i++) {
			int w = elements[i].texture.width + spacing, h = elements[i].texture.height + spacing;
			Rectangle best = new Rectangle();
			bool turned = false;
			long bestFirst = long.MaxValue, bestSecond = long.MaxValue;
			foreach(Rectangle f in free) {
				for(int t = 0; t<2; t++) {
					Rectangle r = new Rectangle(f.x, f.y, t == 0 ? w : h, t == 0 ? h : w);
					if(r.width > f.width || r.height > f.height)
						continue;
					long first, second;
					Score(option, f, r, used, bin, out first, out second);
					if(first < bestFirst || (first == bestFirst && second < bestSecond)) {
						best = r;
						turned = t == 1;
						bestFirst = first;
						bestSecond = second;
					}
				}
			}
			if(best.width == 0)
				return Fail(out atlasSize);
			if(turned) {
				elements[i].RotateImage();
				elements[i].RotatePosition();
			}
			Split(free, best);
			used.Add(best);
			rects[i] = new Rect(best.x, best.y, best.width - spacing, best.height - spacing);
		}
		return Done(rects, out atlasSize);
	}
	
	// Lower scores are better.
	private static void Score(int option, Rectangle f, Rectangle r, List<Rectangle> used, int bin, out long first, out long second) {
		int shortSide = Math.Min(f.width - r.width, f.height - r.height);
		int longSide = Math.Max(f.width - r.width, f.height - r.height);
		switch(option) {
		case 0:
			first = shortSide;
			second = longSide;
			break;
		case 1:
			first = longSide;
			second = shortSide;
			break;
		case 2:
			first = (long)f.width * f.height - (long)r.width * r.height;
			second = shortSide;
			break;
		case 3:
			first = r.y;
			second = r.x;
			break;
		default:
			first = -Contact(r, used, bin);
			second = 0;
			break;
		}
	}
	
	// The length of r's edges that touch the atlas's edges or a placed rect.
	private static long Contact(Rectangle r, List<Rectangle> used, int bin) {
		long score = 0;
		if(r.x == 0 || r.x + r.width == bin)
			score += r.height;
		if(r.y == 0 || r.y + r.height == bin)
			score += r.width;
		foreach(Rectangle u in used) {
			if(u.x == r.x + r.width || u.x + u.width == r.x)
				score += Math.Max(0, Math.Min(u.y + u.height, r.y + r.height) - Math.Max(u.y, r.y));
			if(u.y == r.y + r.height || u.y + u.height == r.y)
				score += Math.Max(0, Math.Min(u.x + u.width, r.x + r.width) - Math.Max(u.x, r.x));
		}
		return score;
	}
	
	// Each free rectangle that r overlaps is cut into the parts left beside it; then any free
	// rectangle inside another is dropped.
	private static void Split(List<Rectangle> free, Rectangle r) {
		List<Rectangle> parts = new List<Rectangle>();
		foreach(Rectangle f in free) {
			if(r.x >= f.x + f.width || r.x + r.width <= f.x || r.y >= f.y + f.height || r.y + r.height <= f.y) {
				parts.Add(f);
				continue;
			}
			if(r.x > f.x)
				parts.Add(new Rectangle(f.x, f.y, r.x - f.x, f.height));
			if(r.x + r.width < f.x + f.width)
				parts.Add(new Rectangle(r.x + r.width, f.y, f.x + f.width - r.x - r.width, f.height));
			if(r.y > f.y)
				parts.Add(new Rectangle(f.x, f.y, f.width, r.y - f.y));
			if(r.y + r.height < f.y + f.height)
				parts.Add(new Rectangle(f.x, r.y + r.height, f.width, f.y + f.height - r.y - r.height));
		}
		free.Clear();
		for(int i = 0; i<parts.Count; i++) {
			bool inside = false;
			// Of two equal parts the first is kept.
			for(int j = 0; j<parts.Count && !inside; j++)
				inside = j != i && Contains(parts[j], parts[i]) && (j < i || !Contains(parts[i], parts[j]));
			if(!inside)
				free.Add(parts[i]);
		}
	}
	
	private static bool Contains(Rectangle a, Rectangle b) {
		return b.x >= a.x && b.y >= a.y && b.x + b.width <= a.x + a.width && b.y + b.height <= a.y + a.height;
	}
	
	private static Rect[] Fail(out Point atlasSize) {
		atlasSize = Point.zero;
		return null;
	}
	
	// The atlas size is the width and height that the placed rects span.
	private static Rect[] Done(Rect[] rects, out Point atlasSize) {
		atlasSize = Point.zero;
		foreach(Rect r in rects) {
			atlasSize.x = Math.Max(atlasSize.x, (int)(r.x + r.width));
			atlasSize.y = Math.Max(atlasSize.y, (int)(r.y + r.height));
		}
		return rects;
	}
}
