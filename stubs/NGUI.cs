// Plain stand-in for the NGUI widgets that src/ calls (UIWidget, UISprite, UILabel, UISlider,
// UITweener): they keep what the scripts and the host set; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1;
    public int width = 100;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    public float value;
}

/// <summary>Moves its transform's localPosition from `from` to `to`, or back, over `duration`
/// seconds of frames.</summary>
public class UITweener : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1;
    float factor;
    int direction;

    public void PlayForward() { direction = 1; }
    public void PlayReverse() { direction = -1; }

    void Update()
    {
        if (direction == 0) return;
        factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
        transform.localPosition = Vector3.Lerp(from, to, factor);
        if (factor == 0 || factor == 1) direction = 0;
    }
}
