// Stand-in of the engine (UnityEngine): input, screen and GUI state, set by whoever plays the
// engine's part (the example, a test) and read by the scripts.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		static readonly bool[] buttons = new bool[3], pressed = new bool[3], released = new bool[3];
		static readonly HashSet<string> keysDown = new HashSet<string>();

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButton(int button) => buttons[button];
		/// <summary>True in the one frame in which the button went down.</summary>
		public static bool GetMouseButtonDown(int button) => pressed[button];
		internal static bool GetMouseButtonUp(int button) => released[button];
		public static bool GetKeyDown(string name) => keysDown.Contains(name);

		/// <summary>The host presses or releases a mouse button.</summary>
		public static void SetMouseButton(int button, bool down)
		{
			if (buttons[button] != down) (down ? pressed : released)[button] = true;
			buttons[button] = down;
		}
		/// <summary>The host presses a key in this frame.</summary>
		public static void PressKey(string name) => keysDown.Add(name);

		internal static void EndFrame()
		{
			System.Array.Clear(pressed);
			System.Array.Clear(released);
			keysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			System.Array.Clear(buttons);
			mousePosition = acceleration = Vector3.zero;
			touches = new Touch[0];
			Screen.width = 1024;
			Screen.height = 768;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static int sleepTimeout;
		public static ScreenOrientation orientation;
	}

	public static class GUI
	{
		public static Color backgroundColor;

		/// <summary>True in the frame in which the left button is released inside the rect (GUI space: y from the top).</summary>
		public static bool Button(Rect position, string text) => Clicked(position);
		public static bool Button(Rect position, Texture image) => Clicked(position);
		static bool Clicked(Rect r) =>
			Input.GetMouseButtonUp(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		/// <summary>Its rectangle in pixels on the screen.</summary>
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) => enabled && gameObject.active && pixelInset.Contains(screenPosition);
	}
}
