// Stand-in for 2D Toolkit: a sprite's colour and the name of the clip its animator plays; no art is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip CurrentClip { get; private set; }

    public void Play(string name) { CurrentClip = new tk2dSpriteAnimationClip { name = name }; }
}

public class tk2dSpriteAnimationClip
{
    public string name;
}
