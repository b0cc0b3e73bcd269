/*
 * Drives a progress bar by resizing the foreground image's RectTransform along one axis. The pivot
 * sits on the start edge, so the bar grows from the chosen side. SetProgress sets targetProgress.
 * With smooth at 0 the size is applied at once; otherwise Update eases sizeDelta toward the target
 * every frame and snaps once within 0.05. Each change also flashes the foreground to a lighter
 * tint that tweens back to its original colour. fgWidth and fgHeight give the full size and are
 * measured in Start when left at 0.
 */
using DG.Tweening;
using UnityEngine;

public class UGUIProgressBarCom : MonoBehaviour {
    public float smooth;
    public UnityEngine.UI.Image fg;
    public UnityEngine.UI.Image bg;
    public Color tweenColor = Color.blue;
    public Color origColor = Color.blue;
    //填充高
    public float fgHeight;
    //填充宽
    public float fgWidth;
    public float targetProgress;
    public float currentProgress;
    public eProgressDirection directionType = eProgressDirection.Horizontal_LeftToRight;


    private void Awake()
    {
        origColor = fg.color;
        // Moves the colour 70% of the way to white. For example, (0.2, 0.4, 1, 1) becomes (0.76,
        // 0.82, 1, 1), and alpha 1 stays 1.
        tweenColor = (Color.white - fg.color) * 0.7f + fg.color;
       
    }

    void Start()
    {
        InitFgSize();
        InitFG();
    }
    private void InitFgSize()
    {
        // 0 means not set in the inspector; a nonzero value is kept as the full size.
        if (fgWidth == 0)
        {
            fgWidth = fg.rectTransform.rect.width;
        }
        if (fgHeight == 0)
        {
            fgHeight = fg.rectTransform.rect.height;
        }
    }

    private void InitFG()
    {
        var pos = fg.rectTransform.localPosition;
        if (directionType == eProgressDirection.Horizontal_LeftToRight)
        { 
            // A left pivot keeps the left edge fixed, so a change in width extends or retracts the
            // right side. The other branches do the same for each edge.
            fg.rectTransform.pivot = new Vector2(0, 0.5f);
        }
        else if (directionType == eProgressDirection.Horizontal_RightToLeft)
        {
            fg.rectTransform.pivot = new Vector2(1, 0.5f);
        } 
        else if (directionType == eProgressDirection.Vertical_BottomToTop)
        {
            fg.rectTransform.pivot = new Vector2(0.5f, 0);
        }
        else if (directionType == eProgressDirection.Vertical_TopToBottom)
        {
            fg.rectTransform.pivot = new Vector2(0.5f, 1);
        }
    }


    public void SetProgress(float v)
    {
        // Formatting to two decimals and parsing back rounds the value, then it is clamped: 0.456
        // becomes 0.46 and 1.2 becomes 1.
        targetProgress = Mathf.Clamp(float.Parse(v.ToString("0.00")), 0f, 1f);

        if (currentProgress != targetProgress)
        {
            // Kills a running colour tween so the flash restarts from the tint instead of
            // stacking.
            fg.DOKill();
            fg.color = tweenColor;
            fg.DOColor(origColor, 0.7f);
        }

        // The immediate path sets currentProgress equal to the target, so Update has nothing left
        // to animate.
        if (smooth == 0)
        {
            Vector2 v2 = fg.rectTransform.sizeDelta;
            if (directionType == eProgressDirection.Horizontal_LeftToRight
                || directionType == eProgressDirection.Horizontal_RightToLeft)
            {
                fg.rectTransform.sizeDelta = new Vector2(fgWidth * targetProgress, v2.y);
            }
            else if (directionType == eProgressDirection.Vertical_BottomToTop
                || directionType == eProgressDirection.Vertical_TopToBottom)
            {
                fg.rectTransform.sizeDelta = new Vector2(v2.x, fgHeight * targetProgress);
            }
            currentProgress = targetProgress;
        }
    }


    void Update()
    {
        if (currentProgress != targetProgress)
        {
            Vector2 v = fg.rectTransform.sizeDelta;
            // Within 0.05 the bar snaps to the exact size, e.g. current 0.47 and target 0.5. Lerp
            // alone would keep closing a shrinking gap without landing on the target.
            if (Mathf.Abs(currentProgress - targetProgress) < 0.05f)
            {
                if (directionType == eProgressDirection.Horizontal_LeftToRight
                || directionType == eProgressDirection.Horizontal_RightToLeft)
                {
                    v.x = fgWidth * targetProgress;
                }
                else
                {
                    // Any direction that is not horizontal resizes the height.
                    v.y = fgHeight * targetProgress;
                }
                currentProgress = targetProgress;
            }
            else if (smooth != 0)
            {
                if (directionType == eProgressDirection.Horizontal_LeftToRight
                || directionType == eProgressDirection.Horizontal_RightToLeft)
                {
                    // Moves a fixed share of the remaining gap each frame, so the speed depends on
                    // frame rate. With fgWidth 200, target 0.5 and smooth 0.1, the width goes 0,
                    // 10, 19 and so on toward 100.
                    v.x = Mathf.Lerp(v.x, fgWidth * targetProgress, smooth);
                    // Progress is read back from the real width, e.g. 10 / 200 = 0.05.
                    currentProgress = v.x / fgWidth;
                }
                else
                {
                    v.y = Mathf.Lerp(v.y, fgHeight * targetProgress, smooth);
                    currentProgress = v.y / fgHeight;
                }
            }
            else
            {
                // Reached when smooth is 0 but the values differ, e.g. targetProgress was written
                // directly; the bar jumps straight to the target.
                if (directionType == eProgressDirection.Horizontal_LeftToRight
                || directionType == eProgressDirection.Horizontal_RightToLeft)
                {
                    v.x = fgWidth * targetProgress;
                }
                else
                {
                    v.y = fgHeight * targetProgress;
                }
                currentProgress = targetProgress;
            }
            // sizeDelta is a struct copy, so the edited value must be assigned back.
            fg.rectTransform.sizeDelta = v;
        }
    }
}
