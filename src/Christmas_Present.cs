/*
 * Passes its two calls on to the Credits and Sound components in its fields.
 */
using UnityEngine;

public class Christmas_Present : MonoBehaviour
{
	public Credits currentC;
	public Sound currentS;
	public void presentAnimFinished()
    {
		currentC.presentPressed();
    }
	public void playWiggleSound()
    {
		currentS.playLaserStart();
    }
}
