// A stand-in for the Unity engine: time, input, the application and the log, written from the
// project's calls. Not the engine's code. Player, beside it, sets what these show.
using System;

namespace UnityEngine
{
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public struct Touch {
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input {
		public static Touch[] touches { get { return (Touch[])Player.touches.Clone(); } }
		public static bool GetKey(KeyCode key) { return Player.keys.Contains(key); }
	}

	public static class Application {
		internal static int loading = -1;
		public static int loadedLevel { get; internal set; }
		public static int levelCount { get { return Player.scenes.Length; } }
		// True from the call to LoadLevel to the end of that frame.
		public static bool isLoadingLevel { get { return loading >= 0; } }
		public static void LoadLevel(int index) { loading = index; }
		public static void Quit() { Player.quit = true; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
