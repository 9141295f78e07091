/*
 * Scales the object up from zero along a curve when it appears, then shrinks it and destroys it
 * once AnimatedDestroy is called. Start reads both curves from the AnimationCurvesManager
 * singleton and stores the starting scale. Update advances whichever phase is active each frame
 * and sets BridgeController's isTutorialAnimationRunning flag while that phase runs.
 */
using UnityEngine;

public class AnimateableDestroy : MonoBehaviour
{
    private AnimationCurve animationCurveInitialize;

    private AnimationCurve animationCurveDestroy;

    private bool startAnimatedInit = true;

    private bool startAnimatedDestroy;

    private Vector3 initscale;

    private float _passedInitTime;

    private float _passedDestroyTime;

    private void Start()
    {
        animationCurveInitialize = SingletonMonoBehaviour<AnimationCurvesManager>.Instance.tutorialInit;
        animationCurveDestroy = SingletonMonoBehaviour<AnimationCurvesManager>.Instance.tutorialDestroy;
        initscale = base.transform.localScale;
        // Zeroing the scale hides the object until the first Update applies the curve's value.
        base.transform.localScale = Vector3.zero;
    }

    private void Update()
    {
        if (startAnimatedInit)
        {
            SingletonMonoBehaviour<BridgeController>.Instance.isTutorialAnimationRunning = true;
            base.transform.localScale = initscale * animationCurveInitialize.Evaluate(_passedInitTime);
            _passedInitTime += Time.deltaTime;
            // A phase lasts until the time of the curve's last key; keys at 0 and 0.4 end it once
            // more than 0.4 seconds have passed.
            float initDuration = animationCurveInitialize.keys[animationCurveInitialize.length - 1].time;
            if (_passedInitTime > initDuration)
            {
                SingletonMonoBehaviour<BridgeController>.Instance.isTutorialAnimationRunning = false;
                startAnimatedInit = false;
                // Snaps to the stored scale so the final size does not depend on the curve's value
                // at the overshoot time.
                base.transform.localScale = initscale;
                _passedInitTime = 0f;
            }
        }
        if (startAnimatedDestroy)
        {
            SingletonMonoBehaviour<BridgeController>.Instance.isTutorialAnimationRunning = true;
            base.transform.localScale = initscale * animationCurveDestroy.Evaluate(_passedDestroyTime);
            _passedDestroyTime += Time.deltaTime;
            float destroyDuration = animationCurveDestroy.keys[animationCurveDestroy.length - 1].time;
            if (_passedDestroyTime > destroyDuration)
            {
                _passedDestroyTime = 0f;
                SingletonMonoBehaviour<BridgeController>.Instance.isTutorialAnimationRunning = false;
                Object.Destroy(base.gameObject);
            }
        }
    }

    /// <summary>
    /// Clearing the init flag cuts the grow phase short, and the shrink phase restarts from curve
    /// time zero whatever the current scale is.
    /// </summary>
    public void AnimatedDestroy()
    {
        startAnimatedDestroy = true;
        startAnimatedInit = false;
        _passedInitTime = 0f;
        _passedDestroyTime = 0f;
    }
}
