using System;
using System.Collections.Generic;
using UnityEngine;

public class CustomAnimator : MonoBehaviour
{
    public AnimationData[] animations;
    private List<AnimationData> _animationOverrides = new List<AnimationData>();
    private AnimationData _currentAnimation;

    public void AddAnimationOverride(AnimationData animation)
    {
        _animationOverrides.Add(animation);
    }

    public void RemoveAnimationOverride(string type)
    {
        _animationOverrides.RemoveAll(a => a.Type == type);
    }

    public void Play(string type)
    {
        var next = _animationOverrides.Find(a => a.Type == type) ?? Array.Find(animations, a => a.Type == type);
        if (next == _currentAnimation) { return; }

        if (_currentAnimation != null && _currentAnimation.onAnimationEndEvent != null) { _currentAnimation.onAnimationEndEvent(); }
        _currentAnimation = next;
        GetComponent<tk2dSpriteAnimator>().Play(next.name);
        if (next.onAnimationStartEvent != null) { next.onAnimationStartEvent(); }
    }
}
