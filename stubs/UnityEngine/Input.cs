// Stand-in for the game engine's input: touches, acceleration, keys and the phone's on-screen
// keyboard, all as the host (Engine) sets them.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum iPhoneTouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public struct iPhoneTouch
	{
		public Vector2 position { get; set; }
		public iPhoneTouchPhase phase { get; set; }
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.touches.Length; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		public static Touch[] touches { get { return (Touch[])Engine.touches.Clone(); } }
		/// <summary>On a phone the first touch is the mouse.</summary>
		public static Vector3 mousePosition { get { return Engine.touches.Length > 0 ? (Vector3)Engine.touches[0].position : Vector3.zero; } }
		public static bool GetKeyDown(string name) { return Engine.keysDown.Contains(name); }
	}

	public static class iPhoneInput
	{
		public static int touchCount { get { return Engine.touches.Length; } }
		public static iPhoneTouch GetTouch(int index)
		{
			Touch t = Engine.touches[index];
			return new iPhoneTouch { position = t.position, phase = (iPhoneTouchPhase)t.phase };
		}
		public static Vector3 acceleration { get { return Engine.Acceleration; } }
	}

	public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4, iPodTouch4Gen, iPodTouch }

	public static class iPhoneSettings
	{
		/// <summary>The stand-in's device: a later generation than the first.</summary>
		public static iPhoneGeneration generation = iPhoneGeneration.iPhone3GS;
	}

	public enum iPhoneKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	/// <summary>The on-screen keyboard; the host types its text and sets done.</summary>
	public class iPhoneKeyboard
	{
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeRight, autorotateToLandscapeLeft;
		/// <summary>The stand-in's own: the keyboard open now, for the host.</summary>
		public static iPhoneKeyboard current;
		public string text = "";
		public bool done;
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline)
		{
			return current = new iPhoneKeyboard { text = text };
		}
	}
}
