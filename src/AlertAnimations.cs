/*
 * Plays a scale tween whenever the object is enabled, optionally rewinding it first.
 */
using UnityEngine;

public class AlertAnimations : MonoBehaviour {
	public TweenScale tweenScale;
	public bool isResetOnEnable;
	
	void OnEnable()
	{
		if(isResetOnEnable)
		   tweenScale.ResetToBeginning();
	
		tweenScale.Play();

	}
}
