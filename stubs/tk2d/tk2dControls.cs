// Stand-in for 2D Toolkit's UI controls (tk2dUIProgressBar, tk2dUIScrollableArea): values that move their bar or content; only the members the game calls.
using UnityEngine;

// Value 0..1 scales the bar's transform along x.
public class tk2dUIProgressBar : MonoBehaviour
{
    public Transform scalableBar;

    [SerializeField]
    private float percent;

    public float Value
    {
        get => percent;
        set
        {
            percent = Mathf.Clamp01(value);
            if (scalableBar != null)
                scalableBar.localScale = new Vector3(percent, scalableBar.localScale.y, scalableBar.localScale.z);
        }
    }
}

// Vertical scroll: Value 0..1 moves the content up by Value * (ContentLength - VisibleAreaLength).
public class tk2dUIScrollableArea : MonoBehaviour
{
    public Transform contentContainer;

    [SerializeField]
    private float contentLength;

    [SerializeField]
    private float visibleAreaLength = 1;

    [SerializeField]
    private float percent;

    public float ContentLength
    {
        get => contentLength;
        set { contentLength = value; MoveContent(); }
    }

    public float VisibleAreaLength
    {
        get => visibleAreaLength;
        set { visibleAreaLength = value; MoveContent(); }
    }

    public float Value
    {
        get => percent;
        set { percent = Mathf.Clamp01(value); MoveContent(); }
    }

    private void MoveContent()
    {
        if (contentContainer == null)
            return;
        Vector3 position = contentContainer.localPosition;
        contentContainer.localPosition = new Vector3(position.x, percent * Mathf.Max(0, contentLength - visibleAreaLength), position.z);
    }
}
