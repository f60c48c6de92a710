// Stand-in for the 2D Toolkit plug-in (tk2d): sprite animator, clips, text mesh, sprite and two UI widgets.
// It is not the real plug-in; it holds only the members the game's scripts call, and draws nothing.
using System;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, Once }

    public string name = "";
    public float fps = 30f;
    public int frames = 1;               // number of frames; each lasts 1/fps seconds of scaled time
    public WrapMode wrapMode = WrapMode.Loop;
    public int[] eventFrames = new int[0];
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    // Set by the host: the clips this animator knows; the first is the default clip Play() starts when nothing was played yet.
    public tk2dSpriteAnimationClip[] Library = new tk2dSpriteAnimationClip[0];

    // Fields, not events: the scripts assign them with = and = null.
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    public tk2dSpriteAnimationClip CurrentClip { get; private set; }

    private bool playing;
    private bool paused;
    private float clipTime;     // scaled seconds since frame 0 of the current clip
    private int lastFrame;      // last absolute frame reached (events fired up to it)
    private int generation;     // bumped by every start, so a handler that plays another clip stops the old run

    public void Play(string name)
    {
        if (CurrentClip != null && CurrentClip.name == name && playing)
            return;
        Begin(FindClip(name), 0);
    }

    // Replays the current clip (continues it while it is playing); with none yet, plays the default clip.
    public void Play()
    {
        if (CurrentClip != null)
        {
            if (!playing)
                Begin(CurrentClip, 0);
            return;
        }
        Begin(Library.Length > 0 ? Library[0] : FindClip(""), 0);
    }

    // Restarts the current clip (or the default clip when nothing was played) at the given frame.
    public void PlayFromFrame(int frame)
    {
        if (CurrentClip == null)
            Play();
        Begin(CurrentClip, frame);
    }

    public bool IsPlaying(string name)
    {
        return playing && CurrentClip != null && CurrentClip.name == name;
    }

    public void Pause() { paused = true; }

    public void Resume() { paused = false; }

    private tk2dSpriteAnimationClip FindClip(string name)
    {
        foreach (tk2dSpriteAnimationClip clip in Library)
            if (clip != null && clip.name == name)
                return clip;
        // Missing art: a blank one-frame clip that plays once and completes.
        return new tk2dSpriteAnimationClip { name = name, frames = 1, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
    }

    private void Begin(tk2dSpriteAnimationClip clip, int frame)
    {
        CurrentClip = clip;
        playing = true;
        paused = false;
        float fps = clip.fps > 0 ? clip.fps : 1f;
        clipTime = frame / fps;
        lastFrame = frame - 1;   // the start frame counts as reached on the next advance (its event fires then)
        generation++;
    }

    // Advance after Update and coroutines.
    private void LateUpdate()
    {
        if (!playing || paused || CurrentClip == null)
            return;
        tk2dSpriteAnimationClip clip = CurrentClip;
        float fps = clip.fps > 0 ? clip.fps : 1f;
        int count = Math.Max(1, clip.frames);
        int run = generation;

        clipTime += Time.deltaTime;
        int reached = (int)Math.Floor(clipTime * fps + 1e-4);

        while (lastFrame < reached)
        {
            int abs = lastFrame + 1;
            if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && abs >= count)
            {
                // The clip has ended: stop first, then tell the handler (which may play another clip).
                playing = false;
                lastFrame = abs;
                if (AnimationCompleted != null)
                    AnimationCompleted(this, clip);
                return;
            }
            lastFrame = abs;
            int frame = abs % count;
            if (clip.eventFrames != null && Array.IndexOf(clip.eventFrames, frame) >= 0 && AnimationEventTriggered != null)
            {
                AnimationEventTriggered(this, clip, frame);
                if (run != generation || !playing)
                    return;
                if (paused)
                {
                    clipTime = abs / fps;   // hold on the event frame until Resume
                    return;
                }
            }
        }
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = new Color(1f, 1f, 1f, 1f);

    // The text as of the last Commit (what would be on screen).
    public string CommittedText { get; private set; }

    public void Commit() { CommittedText = text; }
}

public class tk2dSprite : MonoBehaviour
{
    public string CurrentSprite { get; private set; }

    public void SetSprite(string name) { CurrentSprite = name; }
}

public class tk2dUIToggleButton : MonoBehaviour
{
    public bool IsOn;
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float Value;
}
