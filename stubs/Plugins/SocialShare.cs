// Stand-in for the social sharing plugin: a share goes nowhere; it is recorded with its text, link and image address.
using UnityEngine;

namespace IxlaVel.Gaming.Plugins.SocialNetwork
{
	public class SocialShare : MonoBehaviour
	{
		public void Share(string text, string url, string imageUrl)
		{
			Player.Record("SocialShare: " + text + " | " + url + " | " + imageUrl);
		}
	}
}
