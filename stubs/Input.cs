// Stand-in for Unity's Input: the host hands each frame the keys held; a key is down on the first
// frame it is held and up on the first frame it is not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Space, Return, Z, LeftArrow, RightArrow, M, S }

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

		internal static void Next(IEnumerable<KeyCode> keys)
		{
			before = held;
			held = new HashSet<KeyCode>(keys);
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKey(string name) { return GetKey(Enum.Parse<KeyCode>(name, true)); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && before.Contains(key); }
	}
}
