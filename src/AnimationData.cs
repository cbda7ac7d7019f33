/*
 * Serializable description of one animation, editable in the inspector, with its offset, looping,
 * mirroring and start and end callbacks.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationData
{
    public AnimationType type;
    public string customType = string.Empty;
    public string name = string.Empty;
    public Vector3 positionOffset = Vector3.zero;
    public bool loop = true;
    public bool isMirror;
    public AnimationCallback onAnimationEndEvent;
    public AnimationCallback onAnimationStartEvent;

    /// <summary>
    /// Custom entries use customType, and the others use the enum name, e.g. "Shooting".
    /// </summary>
    public string Type { get { return type == AnimationType.Custom ? customType : type.ToString(); } }
}

public enum AnimationType { Custom, Standing, MovingLeft, MovingRight, Shooting }

public delegate void AnimationCallback();
