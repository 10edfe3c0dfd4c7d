/*
 * Starts each child Animation in turn, CoinTimeStop seconds apart, so the coins animate as a
 * staggered wave.
 */
using UnityEngine;
using System.Collections;

public class CoinEffects : MonoBehaviour {
	public float CoinTimeStop=0.25f;
	private Animation[] coinsAni;
	
	IEnumerator Start () {
		coinsAni = GetComponentsInChildren<Animation>();
		
		foreach(Animation a in coinsAni)
		{
			a.Play();
			yield return new WaitForSeconds(CoinTimeStop);
		}
	}
}
