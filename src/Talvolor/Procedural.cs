using UnityEngine;
using System.Collections;

namespace Talvolor
{
	public class Procedural
	{
		/// <summary>
		/// The returned mesh is separate, so edits to it leave the original unchanged.
		/// </summary>
		public static Mesh CopyMesh(Mesh origin){//creates unique copy of the mesh at runtime
			return GameObject.Instantiate(origin) as Mesh;
		}
		public static GameObject CreateProceduralPlane(string name, Orientation orientation, Positioning pivot) {
			GameObject newGameObj = new GameObject(name);
			newGameObj.transform.position = Vector3.zero;
			newGameObj.transform.localScale = Vector3.one;
			newGameObj.AddComponent<MeshFilter>().sharedMesh = CreateProceduralPlaneMesh(orientation,pivot);
			newGameObj.AddComponent<MeshRenderer>().sharedMaterial = CreateProceduralMaterial();
			return newGameObj;
		}
		public static Mesh CreateProceduralPlaneMesh(Orientation orientation, Positioning pivot){
			Mesh createdMesh = null;
			// Horizontal planes lie in the XZ plane, vertical ones in the XY plane.
			Vector3 vZ = (orientation==Orientation.Horizontal) ? Vector3.forward : Vector3.up;
			// Each case builds a unit plane whose pivot sits at the named corner or edge midpoint.
			// A pivot value without a case returns null.
			switch(pivot){//plane mesh and uv mapping calculation according to the plane orientation and pivot type
			case Positioning.LeftUp: createdMesh = CreateProceduralMesh(new Vector3[]{Vector3.zero,vZ*-1,Vector3.right,Vector3.right+vZ*-1},
			                                                            new Vector2[]{Vector2.up,Vector2.zero,Vector2.one,Vector2.right});
				break;
				
			case Positioning.MiddleUp: createdMesh = CreateProceduralMesh(new Vector3[]{Vector3.left*0.5f,Vector3.left*0.5f+vZ*-1,Vector3.right*0.5f,Vector3.right*0.5f+vZ*-1},
			                                                              new Vector2[]{Vector2.up,Vector2.zero,Vector2.one,Vector2.right});
				break;
				
			case Positioning.RightUp: createdMesh = CreateProceduralMesh(new Vector3[]{Vector3.zero,Vector3.left,vZ*-1,Vector3.left+vZ*-1},
			                                                             new Vector2[]{Vector2.one,Vector2.up,Vector2.right,Vector2.zero});
				break;
				
			case Positioning.LeftDown: createdMesh = CreateProceduralMesh(new Vector3[]{Vector3.zero,Vector3.right,vZ,Vector3.right+vZ},
			                                                              new Vector2[]{Vector2.zero,Vector2.right,Vector2.up,Vector2.one});
				break;
				
			case Positioning.MiddleDown: createdMesh = CreateProceduralMesh(new Vector3[]{Vector3.left*0.5f+vZ,Vector3.left*0.5f,Vector3.right*0.5f+vZ,Vector3.right*0.5f},
			                                                                new Vector2[]{Vector2.up,Vector2.zero,Vector2.one,Vector2.right});
				break;
			}
			return createdMesh;
		}
		public static Mesh CreateProceduralMesh(Vector3[] vertices, Vector2[] uv){
			Mesh newMesh = new Mesh();
			newMesh.Clear();
			newMesh.vertices = vertices;
			newMesh.uv = uv;
			// Two triangles over exactly four vertices; their order sets which side faces the
			// camera.
			newMesh.triangles = new int[]{0, 2, 1, 2, 3, 1};
			newMesh.RecalculateBounds();
			newMesh.RecalculateNormals();
			newMesh.Optimize();
			newMesh.name = "[Procedural]";
			return newMesh;
		}
		public static Material CreateProceduralMaterial(){
			return CreateProceduralMaterial("Diffuse");
		}
		public static Material CreateProceduralMaterial(string shaderName){
			// The shader is looked up by name, and a name with no match leaves it null.
			return new Material(Shader.Find(shaderName)){name="[Procedural]"};
		}
		public static Material CreateProceduralMaterial(Texture texture){
			return CreateProceduralMaterial("Diffuse",texture);
		}
		public static Material CreateProceduralMaterial(string shaderName, Texture texture){
			Material newMaterial = CreateProceduralMaterial(shaderName);
			newMaterial.mainTexture = texture;
			return newMaterial;
		}

		public static Texture2D FilteredTexture(Texture2D original, Texture2D filter){//multiplies 2 textures to create a combined texture (good for lightmaps)
			Texture2D newTexture = new Texture2D(original.width,original.height);
			for(int y=0; y<original.height; y++){
				for(int x=0; x<original.width; x++){
					// Each pixel is scaled by one minus the filter's grayscale; a filter value of
					// 0.25 keeps 75% of the original.
					newTexture.SetPixel(x,y,(original.GetPixel(x,y)*(1-filter.GetPixel(x,y).grayscale)));
				}
			}
			newTexture.Apply();
			return newTexture;
		}

		/// <summary> Gradual animation system. </summary>
		/// <param name="transform"> Which transform are we going to use? </param>
		/// <param name="toPoint"> Where do you want the transform to gradually go? </param>
		/// <param name="spaceRelation"> Is it going gradually local or world? </param>
		/// <param name="speed"> How fast is going to be the movement? </param>
		/// <returns> Nothing. </returns>
		public static IEnumerator MoveToPoint(Transform transform, Vector3 toPoint, Space spaceRelation, float speed){
			// speed is a distance per frame, not per second, and must be positive for the loop to
			// end. MoveTowards lands exactly on toPoint, so the equality test ends it.
			Vector3 currentPoint;
			if(spaceRelation==Space.Self){
				currentPoint = transform.localPosition;
				while (currentPoint!=toPoint){
					currentPoint = Vector3.MoveTowards(currentPoint, toPoint, speed);
					transform.localPosition = currentPoint;
					yield return null;
				}
			}
			else{ // == Space.World
				currentPoint = transform.position;
				while (currentPoint!=toPoint){
					currentPoint = Vector3.MoveTowards(currentPoint, toPoint, speed);
					transform.position = currentPoint;
					yield return null;
				}
			}
		}

		/// <summary> Timed gradual animation system. </summary>
		/// <param name="transform"> Which transform are we going to use? </param>
		/// <param name="toPoint"> Where do you want the transform to gradually go? </param>
		/// <param name="spaceRelation"> Is it going gradually local or world? </param>
		/// <param name="time"> How fast is going to be the movement? </param>
		/// <returns> Nothing. </returns>
		public static IEnumerator MoveToPoint(Transform transform, Vector3 toPoint, float time, Space spaceRelation){
			// With time 2, delta grows by half of deltaTime each frame. Lerp clamps delta above 1,
			// so the last frame lands on toPoint.
			float rate = 1.0f/time;
			float delta = 0.0f;
			Vector3 startPoint = (spaceRelation==Space.Self) ? transform.localPosition : transform.position;
			while (delta<1){
				delta += rate*Time.deltaTime;
				if(spaceRelation==Space.Self){
					transform.localPosition = Vector3.Lerp(startPoint, toPoint, delta);
				}
				else{ // == Space.World
					transform.position = Vector3.Lerp(startPoint, toPoint, delta);
				}
				yield return null;
			}
		}
	}

	public class Level {
		/// <summary> Waits until the level is completely loaded, then calls the given function. </summary>
		/// <param name="onLoadLevelFunc"> Contains a function pointer that will be pointed after the level is loaded. </param>
		public static IEnumerator OnLoadLevelComplete(OnLoadLevelFunction onLoadLevelFunc){
			// Polls once per frame and must be run as a coroutine.
			while (Application.isLoadingLevel){
				yield return null;
			}
			onLoadLevelFunc();
		}
		
		/// <summary> Void function pointer. </summary>
		public delegate void OnLoadLevelFunction();
	}

	public class Calculation {
		/// <summary> Rotates a single or a group of Vector points along some axis. </summary>
		/// <param name="angle"> How much do you want to rotate this points? </param>
		/// <param name="axis"> Which axis do you want to rotate? </param>
		/// <param name="points"> The points. Should be 3D Vectors. </param>
		/// <returns> A set of rotated points. </returns>
		public static Vector3[] RotateVertices(float angle, Axis axis, params Vector3[] points){
			// Any axis other than X or Y uses Z.
			Vector3 axisVector;
			if(axis==Axis.X){
				axisVector = Vector3.right;
			}
			else if(axis==Axis.Y){
				axisVector = Vector3.up;
			}
			else{
				axisVector = Vector3.forward;
			}
			Quaternion rotation = Quaternion.AngleAxis(angle,axisVector);
			for(int i=0;i<points.Length;i++){
				// The input array is rotated in place and returned as the same array.
				points[i] = rotation * points[i];
			}
			return points;
		}
		/// <summary> Rotates an uv map along the forward Z direction. </summary>
		/// <param name="angle"> How much will you rotate in angles? </param>
		/// <param name="points"> What vectors are you going to rotate? </param>
		/// <returns> An array of rotated vectors. </returns>
		public static Vector2[] RotateUV(float angle, params Vector2[] points){
			Quaternion rotation = Quaternion.AngleAxis(angle,Vector3.forward);
			for(int i=0;i<points.Length;i++){
				// Each Vector2 becomes a Vector3 with z 0; rotating about Z keeps z 0, so nothing
				// is lost converting back.
				points[i] = rotation * points[i];
			}
			return points;
		}
		/// <summary> Returns a random boolean array. </summary>
		/// <param name="arrLength"> How many elements in the array should have? </param>
		/// <param name="trueElementsCount"> How many true elements must have in the array? </param>
		/// <returns> A complete shuffled boolean array, containing true and false elements as the amount specified. </returns>
		public static bool[] RandomBooleanArray(int arrLength, int trueElementsCount){
			// Never more than trueElementsCount trues. With length 5 and count 2, every slot from
			// index 3 is forced true until the count is met.
			bool[] boolArray = new bool[arrLength];
			int trues = 0;
			for(int i=0;i<boolArray.Length;i++){
				if(trues<trueElementsCount){
					if(RandomBoolean() || ((boolArray.Length-i) <= trueElementsCount)){
						boolArray[i] = true;
						trues++;
					}
					else{
						boolArray[i] = false;
					}
				}
				else{
					boolArray[i] = false;
				}
			}
			return boolArray;
		}
		/// <summary> Returns a ramdom boolean value. </summary>
		/// <returns> True or False. </returns>
		public static bool RandomBoolean(){
			// Values 51 to 100 give true, 50 of the 101 possible results.
			return (Random.Range(0,101)>50)?true:false;
		}
		/// <summary> Returns an interger array comprized from random values from start to finish. </summary>
		/// <param name="num1"> This number will determine where the range begins or ends. </param>
		/// <param name="num2"> This number will determine where the range begins or ends. </param>
		/// <returns> An interger array containing all intergers between the 2 numbers indicated. </returns>
		public static int[] RandomNumberArray(int num1, int num2){//gets an array of random numbers from 2 numbers given
			// The range is lowest inclusive to highest exclusive, so 3 and 7 give the four values
			// 3 to 6 in random order. Equal inputs return {-1}.
			int arrayLength = Mathf.Abs(num1-num2);
			int lowestNumber = (num1>num2)?num2:num1;
			int highestNumber = (lowestNumber == num1)?num2:num1;
			
			if(arrayLength>0){
				int[] picker = new int[arrayLength];
				
				//clear
				for(int i=0;i<arrayLength;i++){
					// -99999 marks a slot as not yet filled.
					picker[i] = -99999;
				}
				
				for(int i=0;i<arrayLength;i++){
					int randomNum = Random.Range(lowestNumber,highestNumber);
					bool hadTryed = false;
					
					do{
						hadTryed = false;
						// Redraws until the number matches no slot already filled.
						for(int j=0;j<arrayLength;j++){
							if(randomNum == picker[j]){
								hadTryed = true;
								randomNum = Random.Range(lowestNumber,highestNumber);
							}
						}
					}while(hadTryed);
					
					picker[i] = randomNum;
				}
				
				return picker;
			}
			else{
				return new int[]{-1};
			}
		}
	}

	public enum Orientation { Horizontal, Vertical }

	public enum Positioning { LeftUp, MiddleUp, RightUp, LeftDown, MiddleDown, RightDown }

	public enum Axis { X, Y, Z }
}
