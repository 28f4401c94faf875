/*
 * Pressing F9 saves a PNG named with an increasing counter, skipping any name that already exists.
 * For example, it writes screenshot3.png when screenshot1.png and screenshot2.png exist.
 */
using UnityEngine;
using System.IO;

public class TakeScreenshot : MonoBehaviour
{
		
		int screenshotCount = 0;
		
		void Update()
		{
				if(Input.GetKeyDown("f9"))
				{
						string filename=null;
						do
						{
								++screenshotCount;
								filename = "screenshot" + screenshotCount + ".png";
						}
						while(File.Exists(filename));
						Application.CaptureScreenshot(filename);
				}
		} 
}
