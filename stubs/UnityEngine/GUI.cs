// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle): nothing is drawn;
// each frame's labels, buttons, boxes and textures are recorded with GUI.color's alpha, and a
// button reports the click the host made on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle ();
		public GUIStyle button = new GUIStyle ();
		public GUIStyle box = new GUIStyle ();
	}

	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
		static GUISkin current = defaultSkin;
		public static Color color = Color.white;
		/// <summary>What the last frame drew, one line an item: its kind, its text and its alpha.</summary>
		public static readonly List<string> drawn = new List<string> ();
		/// <summary>Set by the host: the first button drawn whose text begins with it is clicked.</summary>
		public static string click;

		/// <summary>Null gives the default skin.</summary>
		public static GUISkin skin {
			get { return current; }
			set { current = value ?? defaultSkin; }
		}

		internal static void BeginFrame () { drawn.Clear (); }

		internal static void Record (string kind, string text)
		{
			drawn.Add (kind + ": " + text + " [alpha " + color.a.ToString ("0.00") + "]");
		}

		internal static bool Clicked (string text)
		{
			Record ("button", text);
			if (click == null || !text.StartsWith (click))
				return false;
			click = null;
			return true;
		}

		public static void Label (Rect position, string text) { Record ("label", text); }
		public static void Label (Rect position, Texture image) { Record ("label", image ? image.name : "(none)"); }
		public static void Box (Rect position, string text) { Record ("box", text); }
		public static void DrawTexture (Rect position, Texture image) { Record ("texture", image ? image.name : "(none)"); }
		public static bool Button (Rect position, string text) { return Clicked (text); }
		public static void BeginGroup (Rect position) { }
		public static void EndGroup () { }
	}

	public static class GUILayout
	{
		public static void Label (string text) { GUI.Record ("label", text); }
		public static bool Button (string text) { return GUI.Clicked (text); }
	}
}
