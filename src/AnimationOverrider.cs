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
	public CustomAnimator animoverriding;

	int oint = 0;
	public UnitState state;
	public AnimationOverrider test;


    private void Awake()
    {
        enabled = true;
        _transform = gameObject.transform;
        _animation = GetComponent<tk2dSpriteAnimator>();
        _animationOverrides = new List<AnimationData>();
		animoverriding = GetComponent<CustomAnimator>();
    }

	public void Overwritten() {
		for ( int ghost = 0; ghost < 5; ghost++) {
			animoverriding.AddAnimationOverride( animations[ghost] );
		}
	}

	public void Removed() {
		for (int ghost = 0; ghost < 5; ghost++ ) {
			animoverriding.RemoveAnimationOverride( animations[ghost].Type );
		}

	}


    private void Update()
    {
		if ( LevelManager.Instance.ghostmode && oint == 0 ) {
			Overwritten();
			oint =1;
			}

		if ( !LevelManager.Instance.ghostmode && oint == 1) {
			Removed();
			oint = 0;

		}
		
    	}


}
