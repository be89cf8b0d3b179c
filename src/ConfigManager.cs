/*
 * Picks the largest 16:9 resolution from a fixed ladder that fits the current width, then applies
 * it fullscreen or windowed. Both methods measure the screen size in use when fullscreen and the
 * desktop resolution otherwise. Both write their choice into the shared static fields.
 */
using UnityEngine;

public class ConfigManager : MonoBehaviour {
	
	static int tempWidth ;
	static int tempHeight;
	
	public static void SetResolutionFullscreen () {
		
		int currentHeight;
		int currentWidth;
		if (Screen.fullScreen) {
			currentHeight = Screen.height;
			currentWidth = Screen.width;
		} else {
			currentHeight = Screen.currentResolution.height;
			currentWidth = Screen.currentResolution.width;
		}
		
		// 640x360 is the floor for screens narrower than 720.
		tempWidth = 640;
		tempHeight = 360;
		
		// A matching size also passes the width test, so each step reduces to a check that the
		// width is at least its value. Later steps override earlier ones, so a 1440-wide screen
		// ends at 1366x768.
		if ((currentWidth == 720 && currentHeight == 405) || currentWidth >= 720) {
			tempWidth = 720;
			tempHeight = 405;
		}
		if ((currentWidth == 864 && currentHeight == 486) || currentWidth >= 864) {
			tempWidth = 864;
			tempHeight = 486;
		}
		if ((currentWidth == 960 && currentHeight == 540) || currentWidth >= 960) {
			tempWidth = 960;
			tempHeight = 540;
		}
		if ((currentWidth == 1024 && currentHeight == 576) || currentWidth >= 1024) {
			tempWidth = 1024;
			tempHeight = 576;
		}
		if ((currentWidth == 1280 && currentHeight == 720) || currentWidth >= 1280) {
			tempWidth = 1280;
			tempHeight = 720;
		}
		if ((currentWidth == 1366 && currentHeight == 768) || currentWidth >= 1366) {
			tempWidth = 1366;
			tempHeight = 768;
		}
		if ((currentWidth == 1600 && currentHeight == 900) || currentWidth >= 1600) {
			tempWidth = 1600;
			tempHeight = 900;
		}
		if ((currentWidth == 1920 && currentHeight == 1080) || currentWidth >= 1920) {
			tempWidth = 1920;
			tempHeight = 1080;
		}
		
		Screen.SetResolution(tempWidth, tempHeight, true);
	}
	
	public static void SetResolutionWindow () {
		int currentHeight;
		int currentWidth;
		if (Screen.fullScreen) {
			currentHeight = Screen.height;
			currentWidth = Screen.width;
		} else {
			currentHeight = Screen.currentResolution.height;
			currentWidth = Screen.currentResolution.width;
		}
		
		tempWidth = 640;
		tempHeight = 360;
		
		// Windowed mode caps at 1280x720 and uses strict comparisons above 720, so a 1280-wide
		// desktop gets 1024x576 and a 1366-wide one gets 1280x720.
		if (currentWidth >= 720) {
			tempWidth = 720;
			tempHeight = 405;
		}
		if (currentWidth > 864) {
			tempWidth = 864;
			tempHeight = 486;
		}
		if (currentWidth > 960) {
			tempWidth = 960;
			tempHeight = 540;
		}
		if (currentWidth > 1024) {
			tempWidth = 1024;
			tempHeight = 576;
		}
		if (currentWidth > 1280) {
			tempWidth = 1280;
			tempHeight = 720;
		}
		Screen.SetResolution(tempWidth, tempHeight, false);
	}
}
