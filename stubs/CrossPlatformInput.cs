// Stand-in for Standard Assets' cross-platform input: on-screen buttons pressed by the start or a test.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		static readonly Dictionary<string, int> downFrames = new();

		// The button is down during the next frame only.
		public static void SetButtonDown(string name) { downFrames[name] = Time.frameCount + 1; }
		public static bool GetButtonDown(string name) => downFrames.TryGetValue(name, out var frame) && frame == Time.frameCount;
	}
}
