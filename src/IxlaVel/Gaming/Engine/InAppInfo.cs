/*
 * Serializable ad flag: the constructor leaves it false, and SetDefaults turns it on.
 */
using UnityEngine;
using System;

namespace IxlaVel.Gaming.Engine {
	[Serializable]
	public class InAppInfo {
		public bool IsShowAds;

		public InAppInfo() {
		}

		public void SetDefaults() {
			IsShowAds = true;
		}
	}
}
