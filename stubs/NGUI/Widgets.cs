// Stands in for NGUI, the UI library the game used: its widgets, panel, camera, atlas and sprite animation.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the drawn widgets: keeps colour, alpha and size.
/// </summary>
public abstract class UIWidget : MonoBehaviour {
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha {
        get { return color.a; }
        set { color.a = value; }
    }

    /// <summary>
    /// Back to native size at scale 1. A widget knows no native size of its own, so only the scale is reset.
    /// </summary>
    public virtual void MakePixelPerfect() {
        transform.localScale = new Vector3(1f, 1f, transform.localScale.z);
    }
}

public class UISprite : UIWidget {
    public UIAtlas atlas;
    public string spriteName = string.Empty;
    private float mFillAmount = 1f;

    public float fillAmount {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UILabel : UIWidget {
    public string text = string.Empty;
    public int fontSize = 16;
    public Color effectColor = Color.black;
}

public class UITexture : UIWidget {
    public Texture mainTexture;
    public Material material;

    /// <summary>
    /// Takes the size of the texture shown: its own, or else the material's.
    /// </summary>
    public override void MakePixelPerfect() {
        base.MakePixelPerfect();
        Texture tex = mainTexture != null ? mainTexture : (material != null ? material.mainTexture : null);
        if (tex != null) {
            width = tex.width;
            height = tex.height;
        }
    }
}

public class UIPanel : MonoBehaviour {
    public Vector2 clipOffset;
    public int depth;
}

public class UIButton : MonoBehaviour {
}

public class UISlider : MonoBehaviour {
    private float mValue = 1f;

    public float value {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// Sits on the camera that draws the UI.
/// </summary>
public class UICamera : MonoBehaviour {
    private static Camera mCurrent;

    /// <summary>
    /// The UI camera: the camera of the UICamera in the scene.
    /// </summary>
    public static Camera currentCamera {
        get {
            if (mCurrent == null) {
                UICamera uc = FindObjectOfType<UICamera>();
                if (uc != null) mCurrent = uc.GetComponent<Camera>();
            }
            return mCurrent;
        }
    }
}

/// <summary>
/// An atlas is art; here it keeps only the names of its sprites.
/// </summary>
public class UIAtlas : MonoBehaviour {
    public List<string> spriteNames = new List<string>();
}

/// <summary>
/// Steps the UISprite beside it through its frames, framesPerSecond frames a second.
/// The frames are the atlas sprites whose names start with namePrefix, in name order, looping.
/// </summary>
public class UISpriteAnimation : MonoBehaviour {
    public int framesPerSecond = 30;
    public string namePrefix = string.Empty;
    private UISprite mSprite;
    private float mElapsed;

    void Update() {
        if (framesPerSecond <= 0) return;
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        if (mSprite == null) return;
        mElapsed += Time.unscaledDeltaTime;
        float step = 1f / framesPerSecond;
        while (mElapsed >= step) {
            mElapsed -= step;
            mSprite.spriteName = NextFrame(mSprite.spriteName);
        }
    }

    string NextFrame(string current) {
        List<string> frames = new List<string>();
        if (mSprite.atlas != null) {
            foreach (string n in mSprite.atlas.spriteNames) {
                if (n.StartsWith(namePrefix)) frames.Add(n);
            }
        }
        if (frames.Count > 0) {
            frames.Sort(string.CompareOrdinal);
            return frames[(frames.IndexOf(current) + 1) % frames.Count];
        }
        // The atlas lists no sprites (a placeholder): frames are numbered names ("00001", "00002"...),
        // so the number at the end of the name steps up, keeping its width.
        int start = current.Length;
        while (start > 0 && char.IsDigit(current[start - 1])) start--;
        if (start == current.Length) return current;
        string digits = current.Substring(start);
        return current.Substring(0, start) + (long.Parse(digits) + 1).ToString().PadLeft(digits.Length, '0');
    }
}
