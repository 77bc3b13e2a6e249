/*
 * Stand-in for the UIToolkit UI library (not the library itself), written from the game's calls. A
 * toolkit is a component that keeps its sprites, buttons and texts; a sprite takes the frame size
 * of its image from the atlas Resources/<toolkit object's name>.json (image name to width and
 * height), and an image the atlas lacks fails loudly. Positions are screen pixels from the top
 * left, z the depth. Animations move sprites over game time; the host passes taps to buttons.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class UIToolkit : MonoBehaviour
{
    internal readonly List<UISprite> sprites = new List<UISprite>();
    internal readonly List<UITextInstance> texts = new List<UITextInstance>();
    internal readonly List<UIAnimation> animations = new List<UIAnimation>();
    Dictionary<string, float[]> frames;

    internal Vector2 FrameSize(string image)
    {
        frames ??= JsonSerializer.Deserialize<Dictionary<string, float[]>>(((TextAsset)Resources.Load(gameObject.name)).text);
        if (!frames.TryGetValue(image, out float[] size)) throw new KeyNotFoundException(gameObject.name + " has no image " + image);
        return new Vector2(size[0], size[1]);
    }

    public UISprite addSprite(string filename) => addSprite(filename, 0, 0);

    public UISprite addSprite(string filename, int xPos, int yPos, int depth = 1) => Add(new UISprite(this, filename, xPos, yPos, depth));

    internal T Add<T>(T sprite) where T : UISprite
    {
        sprites.Add(sprite);
        return sprite;
    }

    void Update()
    {
        foreach (UIAnimation animation in animations.ToArray()) animation.Step();
    }

    internal static Vector3 FromTopLeft(float percentFromTop, float percentFromLeft, float depth) =>
        new Vector3(percentFromLeft * Screen.width, percentFromTop * Screen.height, depth);
}

public class UISprite
{
    internal readonly UIToolkit manager;
    internal readonly string image;
    internal bool destroyed;
    public Vector3 position;
    public float width, height;
    public bool hidden;

    internal UISprite(UIToolkit manager, string image, int xPos, int yPos, int depth)
    {
        this.manager = manager;
        this.image = image;
        Vector2 size = manager.FrameSize(image);
        width = size.x;
        height = size.y;
        position = new Vector3(xPos, yPos, depth);
    }

    public void setSize(float width, float height)
    {
        this.width = width;
        this.height = height;
    }

    public void positionFromTopLeft(float percentFromTop, float percentFromLeft) =>
        position = UIToolkit.FromTopLeft(percentFromTop, percentFromLeft, position.z);

    public UIAnimation positionTo(float duration, Vector3 target, Func<float, float> ease)
    {
        var animation = new UIAnimation(this, target, duration, ease);
        manager.animations.Add(animation);
        return animation;
    }

    public void destroy()
    {
        destroyed = true;
        manager.sprites.Remove(this);
    }
}

public class UIButton : UISprite
{
    public event Action<UIButton> onTouchUpInside;
    public AudioClip touchDownSound;
    public UIEdgeOffsets highlightedTouchOffsets;

    UIButton(UIToolkit manager, string image, string highlightedImage, int xPos, int yPos, int depth) : base(manager, image, xPos, yPos, depth)
    {
        // The highlighted image is only looked up in the atlas and never shown, where UIToolkit
        // swaps a button to its highlighted frame while it is touched.
        manager.FrameSize(highlightedImage);
    }

    public static UIButton create(UIToolkit manager, string filename, string highlightedFilename, int xPos, int yPos, int depth = 1) =>
        manager.Add(new UIButton(manager, filename, highlightedFilename, xPos, yPos, depth));

    /// <summary>A hidden or destroyed button takes no tap.</summary>
    internal void Tap()
    {
        if (hidden || destroyed) return;
        if (touchDownSound != null) (manager.audio ?? manager.gameObject.AddComponent<AudioSource>()).PlayOneShot(touchDownSound);
        onTouchUpInside?.Invoke(this);
    }
}

public struct UIEdgeOffsets
{
    public int top, left, bottom, right;

    public UIEdgeOffsets(int offset) { top = left = bottom = right = offset; }
}

public class UIAnimation
{
    readonly UISprite sprite;
    readonly Vector3 from, to;
    readonly float start, duration;
    readonly Func<float, float> ease;

    internal UIAnimation(UISprite sprite, Vector3 to, float duration, Func<float, float> ease)
    {
        this.sprite = sprite;
        this.to = to;
        this.duration = duration;
        this.ease = ease;
        from = sprite.position;
        start = Time.time;
    }

    internal void Step()
    {
        bool over = Time.time >= start + duration;
        sprite.position = from + (to - from) * ease(over ? 1 : (Time.time - start) / duration);
        if (over) stop();
    }

    public void stop() => sprite.manager.animations.Remove(this);
}

public static class Easing
{
    public static class Linear
    {
        public static float easeIn(float t) => t;
    }

    public static class Sinusoidal
    {
        public static float easeIn(float t) => 1 - (float)Math.Cos(t * Math.PI / 2);
    }

    public static class Quintic
    {
        public static float easeIn(float t) => t * t * t * t * t;
    }
}

public class UIText
{
    readonly UIToolkit manager;

    public UIText(UIToolkit manager, string fontFilename, string textureFilename)
    {
        this.manager = manager;
        manager.FrameSize(textureFilename);
    }

    /// <summary>
    /// The scale argument is ignored and the font file is never read, so a text here has no size,
    /// where UIToolkit lays glyphs out from the font at that scale.
    /// </summary>
    public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale, int depth)
    {
        var instance = new UITextInstance { manager = manager, text = text, position = new Vector3(xPos, yPos, depth) };
        manager.texts.Add(instance);
        return instance;
    }
}

public class UITextInstance
{
    internal UIToolkit manager;
    internal Vector3 position;
    public string text;
    public bool hidden;

    public void positionFromTopLeft(float percentFromTop, float percentFromLeft) =>
        position = UIToolkit.FromTopLeft(percentFromTop, percentFromLeft, position.z);

    public void destroy() => manager.texts.Remove(this);
}

/// <summary>Depths: a lower number is drawn in front.</summary>
public static class UIZ
{
    public const int GUI_FOREGROUND_BACK = 6;
    public const int TOP_LAYER = 4;
    public const int GUI_BUTTONS = 2;
    public const int GUI_CONTROLS = 1;
}

public static class UI
{
    public static bool isHD;
}

/// <summary>
/// Empty in this stub, with no layout or scrolling, unlike UIToolkit's class, which arranges and
/// scrolls its children.
/// </summary>
public class UIScrollableVerticalLayout { }
