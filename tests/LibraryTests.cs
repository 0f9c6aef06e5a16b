/*
 * Tests the atlas packer, atlas line coding, procedural meshes, materials and textures, move
 * coroutines, level-load waiting, calculation helpers and SPoint conversions through their public
 * calls. Packing results are checked geometrically rather than against fixed positions, so any
 * layout is accepted if every rect stays inside the atlas and keeps the spacing from every other.
 * Tests that need frames or coroutines drive Player.Frame directly instead of going through Play's
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Talvolor;
using Xunit;

/// <summary>
/// The atlas, procedural, calculation and SPoint utilities, by their public calls.
/// </summary>
public class LibraryTests {
	static AtlasElement Element(string name, int width, int height) {
		// Gives the element a texture of the given size and a position rect of the same size at
		// the origin.
		return new AtlasElement(new Texture2D(width, height), name, new Rect(0, 0, width, height));
	}

	/// <summary>
	/// Every rect must lie within width by height, and each pair must be at least spacing apart on
	/// one axis.
	/// </summary>
	static void AssertInsideAndApart(Rect[] rects, int width, int height, int spacing) {
		foreach(Rect a in rects) {
			Assert.True(a.x >= 0 && a.y >= 0 && a.x + a.width <= width && a.y + a.height <= height);
			foreach(Rect b in rects)
				Assert.True(a == b || a.x + a.width + spacing <= b.x || b.x + b.width + spacing <= a.x
				            || a.y + a.height + spacing <= b.y || b.y + b.height + spacing <= a.y);
		}
	}

	[Fact]
	public void PackTexturesPlacesEveryTextureInTheSmallestAtlasOrNone() {
		// The default element has no texture and must keep an empty position; only the first three
		// are checked for layout.
		List<AtlasElement> elements = new List<AtlasElement> { Element("a", 30, 10), Element("b", 10, 30), Element("c", 16, 16), new AtlasElement() };
		int method, size;
		Point atlasSize;
		Atlas.PackTextures(ref elements, out method, out size, 2, out atlasSize);
		Assert.NotEqual(0, method);
		Assert.Equal(64, size);
		AssertInsideAndApart(elements.Take(3).Select(e => e.position).ToArray(), atlasSize.x, atlasSize.y, 2);
		Assert.Equal(new Rect(), elements[3].position);

		elements = new List<AtlasElement> { Element("big", 5000, 1) };
		// A texture 5000 pixels wide cannot be placed, so the method and atlas size come back zero
		// and the message is logged.
		string log = GameTests.Output(() => Atlas.PackTextures(ref elements, out method, out size, 0, out atlasSize));
		Assert.Equal(0, method);
		Assert.Equal(Point.zero, atlasSize);
		Assert.Equal("Either something went wrong or textures don't fit in the package!\n", log);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	[InlineData(7)]
	public void EachMethodKeepsItsRectsInsideAndApartOrGivesNull(int method) {
		// Method 1 is A, method 2 is C, and methods 3 to 7 are D with variants 0 to 4.
		Func<AtlasElement[], int, Rect[]> pack = (elements, size) => {
			Point atlasSize;
			Rect[] rects = method == 1 ? AtlasPacker.Pack_MethodA(elements, size, 2, out atlasSize)
				: method == 2 ? AtlasPacker.Pack_MethodC(elements, size, 2, out atlasSize)
				: AtlasPacker.Pack_MethodD(elements, size, method - 3, 2, out atlasSize);
			if(rects != null) {
				AssertInsideAndApart(rects, size, size, 2);
				// The reported atlas size must equal the rects' furthest right and top edges.
				Assert.Equal(rects.Max(r => r.x + r.width), atlasSize.x);
				Assert.Equal(rects.Max(r => r.y + r.height), atlasSize.y);
				// A width equal to the texture's width holds even for turned elements, since
				// turning also turns the texture.
				for(int i = 0; i<rects.Length; i++)
					Assert.Equal(elements[i].texture.width, rects[i].width);
			}
			return rects;
		};
		Assert.NotNull(pack(new[] { Element("a", 20, 12), Element("b", 12, 20), Element("c", 8, 8), Element("d", 30, 6) }, 64));
		// Four 16 by 16 squares with spacing 2 need 16 + 2 + 16 = 34 pixels on each axis, more
		// than 32, so no layout fits and every method must give null.
		Assert.Null(pack(new[] { Element("a", 16, 16), Element("b", 16, 16), Element("c", 16, 16), Element("d", 16, 16) }, 32));
	}

	[Fact]
	public void MethodDTurnsAnElementThatFitsOnlyTurned() {
		// After the 32 by 24 element only an 8 pixel strip is left at the top, so the 8 by 32
		// element fits only after turning into 32 by 8 at (0, 24).
		AtlasElement[] elements = { Element("wide", 32, 24), Element("tall", 8, 32) };
		Point atlasSize;
		Rect[] rects = AtlasPacker.Pack_MethodD(elements, 32, 0, 0, out atlasSize);
		Assert.Equal(new Rect(0, 24, 32, 8), rects[1]);
		Assert.True(elements[1].isRotated);
		Assert.Equal(32, elements[1].texture.width);
		Assert.Equal(32, elements[1].position.width);
	}

	[Fact]
	public void PackTexturesWithMethodZeroLeavesTheElements() {
		List<AtlasElement> elements = new List<AtlasElement> { Element("a", 8, 8) };
		Point atlasSize;
		// With method 0, positions stay as they were and the atlas size stays zero.
		Atlas.PackTextures(ref elements, 0, 64, 0, out atlasSize);
		Assert.Equal(new Rect(0, 0, 8, 8), elements[0].position);
		Assert.Equal(Point.zero, atlasSize);
	}

	[Fact]
	public void CodingLinesRoundTripAndReadEachField() {
		// The width 16.5 checks that non-integer values survive the round trip, and a null texture
		// is accepted.
		string line = AtlasBase.EncodeLine(new AtlasElement(null, "ball", new Rect(4, 8, 16.5f, 32), true));
		AtlasElement element = AtlasBase.DecodeLine(line);
		Assert.Equal("ball", element.name);
		Assert.Equal(new Rect(4, 8, 16.5f, 32), element.position);
		Assert.True(element.isRotated);
		Assert.Equal("ball", AtlasBase.GetTextureName(line));
		Assert.Equal(new Rect(4, 8, 16.5f, 32), AtlasBase.GetPosition(line));
		Assert.False(AtlasBase.GetIsRotated(AtlasBase.EncodeLine(new AtlasElement())));
	}

	[Fact]
	public void GetElementsCutsEachPartFromItsPlaceCountedFromTheTop() {
		// Each pixel's red and green hold its x and y, so a read colour shows where it was cut
		// from.
		Texture2D atlas = new Texture2D(4, 4);
		for(int y = 0; y<4; y++)
			for(int x = 0; x<4; x++)
				atlas.SetPixel(x, y, new Color(x, y, 0, 1));
		// Lines are name;x;y;width;height;rotated, with y counted from the top: "top" at y 0 is
		// cut from row 3 and "bottom" at y 3 from row 0.
		AtlasElement[] parts = AtlasBase.GetElements(atlas, new TextAsset("top;0;0;2;1;0\nbottom;2;3;2;1;0\nturned;0;0;2;1;1"));
		Assert.Equal("bottom", parts[1].name);
		Assert.Equal(new Color(1, 3, 0, 1), parts[0].texture.GetPixel(1, 0));
		Assert.Equal(new Color(3, 0, 0, 1), parts[1].texture.GetPixel(1, 0));
		// The turned part has its (0, 0) pixel taken from atlas (1, 3).
		Assert.Equal(new Color(1, 3, 0, 1), parts[2].texture.GetPixel(0, 0));
	}

	[Theory]
	[InlineData(Orientation.Horizontal, Positioning.LeftUp, 0.5f, -0.5f)]
	[InlineData(Orientation.Horizontal, Positioning.MiddleUp, 0, -0.5f)]
	[InlineData(Orientation.Horizontal, Positioning.RightUp, -0.5f, -0.5f)]
	[InlineData(Orientation.Horizontal, Positioning.LeftDown, 0.5f, 0.5f)]
	[InlineData(Orientation.Vertical, Positioning.MiddleDown, 0, 0.5f)]
	public void PlaneMeshIsAFlatUnitSquareAboutItsPivot(Orientation orientation, Positioning pivot, float x, float depth) {
		Mesh mesh = Procedural.CreateProceduralPlaneMesh(orientation, pivot);
		bool horizontal = orientation == Orientation.Horizontal;
		Assert.Equal(4, mesh.vertices.Length);
		// The pivot moves the square's center half a unit: Left gives +0.5 on x, Up gives -0.5 on
		// the second axis; horizontal planes lie in XZ facing up, vertical ones in XY facing -z.
		Assert.True(mesh.bounds.center == (horizontal ? new Vector3(x, 0, depth) : new Vector3(x, depth, 0)));
		Assert.True(mesh.bounds.size == (horizontal ? new Vector3(1, 0, 1) : new Vector3(1, 1, 0)));
		Assert.All(mesh.normals, n => Assert.True(n == (horizontal ? Vector3.up : new Vector3(0, 0, -1))));
		// A RightDown pivot is expected to give null.
		Assert.Null(Procedural.CreateProceduralPlaneMesh(orientation, Positioning.RightDown));
	}

	[Fact]
	public void PlanesMaterialsAndCopiesTakeWhatTheyAreGiven() {
		GameObject plane = Procedural.CreateProceduralPlane("plane", Orientation.Vertical, Positioning.LeftDown);
		Assert.Equal(4, plane.GetComponent<MeshFilter>().sharedMesh.vertices.Length);
		Assert.Equal("Diffuse", plane.GetComponent<MeshRenderer>().sharedMaterial.shader.name);

		Texture2D texture = new Texture2D(1, 1);
		Assert.Same(texture, Procedural.CreateProceduralMaterial(texture).mainTexture);
		// An unknown shader name is expected to give a material with a null shader.
		Assert.Null(Procedural.CreateProceduralMaterial("NoSuchShader", texture).shader);

		Mesh origin = plane.GetComponent<MeshFilter>().sharedMesh;
		// Replacing the copy's vertices must leave the original mesh unchanged.
		Procedural.CopyMesh(origin).vertices = new Vector3[4];
		Assert.True(origin.vertices[1] == Vector3.right);
	}

	[Fact]
	public void FilteredTextureKeepsOneMinusTheFiltersGrayscale() {
		Texture2D original = new Texture2D(1, 1);
		original.SetPixel(0, 0, new Color(1, 0.5f, 0, 1));
		Texture2D filter = new Texture2D(1, 1);
		filter.SetPixel(0, 0, new Color(0.25f, 0.25f, 0.25f, 1));
		// Filter gray 0.25 has grayscale 0.25, so each channel is scaled by 1 - 0.25: red 1
		// becomes 0.75 and green 0.5 becomes 0.375.
		Color pixel = Procedural.FilteredTexture(original, filter).GetPixel(0, 0);
		Assert.Equal(0.75f, pixel.r, 4);
		Assert.Equal(0.375f, pixel.g, 4);
	}

	[Theory]
	[InlineData(Space.Self)]
	[InlineData(Space.World)]
	public void MoveToPointEndsOnThePointBySpeedAndByTime(Space space) {
		Transform mover = new GameObject("mover").AddComponent<Rotator>().transform;
		mover.GetComponent<Rotator>().StartCoroutine(Procedural.MoveToPoint(mover, new Vector3(3, 4, 0), space, 2));
		// StartCoroutine runs the first step at once: (1.2, 1.6) is 2 of the 5 units toward (3,
		// 4), and two more frames are expected to reach the point.
		Assert.True(mover.position == new Vector3(1.2f, 1.6f, 0));
		Player.Frame(Play.frame);
		Player.Frame(Play.frame);
		Assert.True(mover.position == new Vector3(3, 4, 0));

		// The overload taking a time of 1 is expected to be halfway, at (3, 8), after 31 frames
		// and at (3, 12) after 40 more.
		mover.GetComponent<Rotator>().StartCoroutine(Procedural.MoveToPoint(mover, new Vector3(3, 12, 0), 1, space));
		for(int i = 0; i<31; i++)
			Player.Frame(Play.frame);
		Assert.True(mover.position == new Vector3(3, 8, 0));
		for(int i = 0; i<40; i++)
			Player.Frame(Play.frame);
		Assert.True(mover.position == new Vector3(3, 12, 0));
	}

	[Fact]
	public void OnLoadLevelCompleteCallsItsFunctionOnceTheLevelHasLoaded() {
		int calls = 0;
		// The only scene starts a coroutine that waits for the load to finish; the call is
		// expected only after the second and third frames.
		Player.scenes = new Action[] { () => new GameObject("waiter").AddComponent<Rotator>().StartCoroutine(Level.OnLoadLevelComplete(() => calls++)) };
		Application.LoadLevel(0);
		Player.Frame(Play.frame);
		Assert.Equal(0, calls);
		Player.Frame(Play.frame);
		Player.Frame(Play.frame);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void CalculationRotatesAndShuffles() {
		Assert.True(Calculation.RotateVertices(90, Axis.Z, Vector3.right)[0] == Vector3.up);
		for(int i = 0; i<50; i++) {
			// The array has 5 entries with exactly 2 true, repeated because the result is random.
			Assert.Equal(2, Calculation.RandomBooleanArray(5, 2).Count(b => b));
			// Expected to give the numbers from 3 up to 7, exclusive, in any order.
			Assert.Equal(new[] { 3, 4, 5, 6 }, Calculation.RandomNumberArray(7, 3).OrderBy(n => n));
		}
		// When both arguments are equal the result is expected to be just -1.
		Assert.Equal(new[] { -1 }, Calculation.RandomNumberArray(4, 4));
	}

	[Fact]
	public void SPointKeepsXAndYOfEachSourceTruncatedTowardZero() {
		Func<SPoint, string> xy = p => p.x + " " + p.y + " " + p.point.x + " " + p.point.y;
		Assert.Equal("3 4 3 4", xy(new Point(3, 4)));
		Assert.Equal("5 6 5 6", xy(new Rectangle(5, 6, 7, 8)));
		Assert.Equal("-1 2 -1 2", xy(new SRectangle(-1, 2, 3, 4)));
		// Floats are truncated toward zero, so -2.9 becomes -2 rather than -3, and z is dropped.
		Assert.Equal("2 -2 2 -2", xy(new Vector2(2.9f, -2.9f)));
		Assert.Equal("-2 2 -2 2", xy(new Vector3(-2.9f, 2.9f, 1)));
	}
}
