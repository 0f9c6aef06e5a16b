using UnityEngine;
using System.Globalization;

namespace Talvolor
{
	public class Generic
	{
		/// <summary> Writes one coding line of an atlas part: name;x;y;width;height;rotated, rotated as 1 or 0. </summary>
		public static string TexturePartEncode(string name, Rect position, bool isRotated){
			return string.Join(";", name, Number(position.x), Number(position.y), Number(position.width), Number(position.height), isRotated ? "1" : "0");
		}
		/// <summary> Reads back what TexturePartEncode wrote. </summary>
		public static void TexturePartDecode(string line, out string name, out Rect position, out bool isRotated){
			name = GetId(line);
			position = GetRect(line);
			isRotated = GetRotated(line);
		}
		public static string GetId(string line){
			return line.Split(';')[0];
		}
		public static Rect GetRect(string line){
			string[] fields = line.Split(';');
			return new Rect(Number(fields[1]), Number(fields[2]), Number(fields[3]), Number(fields[4]));
		}
		public static bool GetRotated(string line){
			return line.Split(';')[5] == "1";
		}
		// Numbers are written and read in the invariant culture, whatever the machine's.
		private static string Number(float value){
			return value.ToString(CultureInfo.InvariantCulture);
		}
		private static float Number(string field){
			return float.Parse(field, CultureInfo.InvariantCulture);
		}
	}
}
