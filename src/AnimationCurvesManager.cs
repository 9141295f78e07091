/*
 * Holds the tutorial curves that other components read through the singleton instance.
 */
using UnityEngine;

public class AnimationCurvesManager : SingletonMonoBehaviour<AnimationCurvesManager>
{
    public AnimationCurve tutorialInit;

    public AnimationCurve tutorialDestroy;

    public AnimationCurve tutorialHighLightButton;
}
