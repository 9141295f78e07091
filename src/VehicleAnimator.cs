/*
 * Desyncs vehicles: each animation state starts at a random phase, with a speed from speed to
 * speed plus randomRange, which is 0.75 to 1.0 by default.
 */
using UnityEngine;

public class VehicleAnimator : MonoBehaviour {
	public float speed=0.75f;
	public float randomRange=0.25f;
	
	void Start () {
		foreach(AnimationState animationState in animation) {
            animationState.normalizedTime=Random.Range(0.0f,1.0f);
			animationState.speed=Random.Range(speed,speed+randomRange);
        }
	}
}
