// Stand-in for 2D Toolkit (tk2d). The art is blank: sprites and text meshes hold what they are
// given, and an animator plays its clip for frameCount / fps seconds of game time, then, for a
// clip played once, calls AnimationCompleted.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dTiledSprite : tk2dBaseSprite
{
    public Vector2 dimensions = new Vector2(50f, 50f);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode
    {
        Loop,
        LoopSection,
        Once,
        PingPong,
        RandomFrame,
        RandomLoop,
        Single,
    }

    public int frameCount = 1;
    public float fps = 30f;
    public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip defaultClip = new tk2dSpriteAnimationClip();
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    private bool m_playing;
    private float m_time;

    public tk2dSpriteAnimationClip CurrentClip
    {
        get { return defaultClip; }
    }

    public void Play()
    {
        m_playing = true;
    }

    /// <summary>The art is blank, so every clip plays as the default one.</summary>
    public void Play(string name)
    {
        Play();
    }

    public void Stop()
    {
        m_playing = false;
    }

    public void StopAndResetFrame()
    {
        m_playing = false;
        m_time = 0f;
    }

    void Update()
    {
        if (!m_playing)
            return;
        m_time += Time.deltaTime;
        tk2dSpriteAnimationClip clip = CurrentClip;
        if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && m_time >= clip.frameCount / clip.fps)
        {
            m_playing = false;
            m_time = 0f;
            if (AnimationCompleted != null)
                AnimationCompleted(this, clip);
        }
    }
}
