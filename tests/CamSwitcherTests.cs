/*
 * Checks CamSwitcher against three cameras with the second current: Start leaves only that camera
 * enabled and hides and locks the cursor, C steps to the next camera and wraps, and Escape ends in
 * Application.quitting being raised.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CamSwitcherTests : SceneTest
{
	[Fact]
	public void CKeySwitchesCamerasAndEscapeQuits ()
	{
		CamSwitcher switcher = Make ("Cameras").AddComponent<CamSwitcher> ();
		switcher.cameras = new [] { Make ("A").AddComponent<Camera> (), Make ("B").AddComponent<Camera> (), Make ("C").AddComponent<Camera> () };
		switcher.currentCam = 1;
		bool quit = false;
		Application.quitting += () => quit = true;
		switcher.gameObject.SendMessage ("Start");
		Assert.Equal (new [] { false, true, false }, switcher.cameras.Select (c => c.enabled));
		Assert.False (Cursor.visible);
		Assert.Equal (CursorLockMode.Locked, Cursor.lockState);

		Input.keysDown.Add ("c");
		switcher.gameObject.SendMessage ("Update");
		// keysDown is not cleared between these calls, so both Updates see C: 1 goes to 2, then
		// wraps to 0.
		switcher.gameObject.SendMessage ("Update");
		Assert.Equal (0, switcher.currentCam);
		Assert.Equal (new [] { true, false, false }, switcher.cameras.Select (c => c.enabled));
		Assert.False (quit);

		Input.keysDown.Add ("escape");
		switcher.gameObject.SendMessage ("Update");
		Assert.True (quit);
	}
}
