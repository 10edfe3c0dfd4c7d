/*
 * Splash choices, with NONE at -1, outside the 0 and 1 options.
 */
using UnityEngine;

public enum SplashType {
	VIDEO=0,SPLASH_ANIMATION=1,NONE=-1
}
