// Stand-in for the on-screen joystick's input (Unity's standard assets, not on this machine): the host feeds
// the axes and buttons, and a button is down for the next frame.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, float> _axes = new Dictionary<string, float> ();
		static readonly Dictionary<string, int> _downFrame = new Dictionary<string, int> ();

		public static float GetAxis (string name) => _axes.TryGetValue (name, out var v) ? v : 0f;

		public static bool GetButtonDown (string name) => _downFrame.TryGetValue (name, out var f) && f == Time.frameCount;

		public static void SetAxis (string name, float value) => _axes [name] = value;

		public static void SetButtonDown (string name) => _downFrame [name] = Time.frameCount + 1;
	}
}
