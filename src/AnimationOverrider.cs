/*
 * While LevelManager's ghost mode is on, the first five entries of animations are pushed into the
 * CustomAnimator as overrides. When ghost mode ends, they are removed by type name. The
 * _overridden flag, 0 or 1, makes each switch happen once per transition instead of every frame.
 */
using System.Collections.Generic;
using UnityEngine;



public class AnimationOverrider : MonoBehaviour
{
    public AnimationData[] animations;
    private tk2dSpriteAnimator _animation;
    private List<AnimationData> _animationOverrides = new List<AnimationData>();
    private AnimationData _currentAnimation;
    private Transform _transform;
    public bool enabled, mirroring;
	public CustomAnimator customAnimator;

	int _overridden = 0;
	public UnitState state;
	public AnimationOverrider test;


    private void Awake()
    {
        enabled = true;
        _transform = gameObject.transform;
        _animation = GetComponent<tk2dSpriteAnimator>();
        _animationOverrides = new List<AnimationData>();
		customAnimator = GetComponent<CustomAnimator>();
    }

	public void Overwritten() {
		for ( int i = 0; i < 5; i++) {
			customAnimator.AddAnimationOverride( animations[i] );
		}
	}

	public void Removed() {
		for (int i = 0; i < 5; i++ ) {
			// Removal goes by Type, so Custom entries match on their customType string.
			customAnimator.RemoveAnimationOverride( animations[i].Type );
		}

	}


    private void Update()
    {
		if ( LevelManager.Instance.ghostmode && _overridden == 0 ) {
			Overwritten();
			_overridden =1;
			}

		if ( !LevelManager.Instance.ghostmode && _overridden == 1) {
			Removed();
			_overridden = 0;

		}
		
    	}


}
