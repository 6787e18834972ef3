using System.IO;
using UnityEngine;
using System.Collections;

// Use this script to capture screenshots from your game. This only works in the editor,
// the generated Png's are put into the root product folder (where Assets is located in editors root folder).

public class TakeScreenshot : MonoBehaviour {
	
	int screenshotCount;
	
	
	/// <summary>
	/// Start coroutine
	/// </summary>
	IEnumerator Start(){
        bool doit = true;
		if (doit && Application.isEditor) {
			string screenshotFilename;

			// Skips past existing numbered files. The decrement lets the next capture use the
			// first free number.
			do {
				screenshotCount++;
				screenshotFilename = "screenshot" + screenshotCount + ".png";
			} while( File.Exists( screenshotFilename ) );
            screenshotCount--;

			while (true) {

				while( !Game.instance.running )
				{
					yield return 0;
				}
				// While the game runs, captures every two seconds at twice the screen resolution.
				yield return new WaitForSeconds(2);
				
				screenshotCount++;
				screenshotFilename = "screenshot" + screenshotCount + ".png";
				Application.CaptureScreenshot(screenshotFilename,2);				
			}
		}
	}
}
