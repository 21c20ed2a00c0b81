using UnityEngine;

[RequireComponent(typeof(RectTransform))]
[DisallowMultipleComponent]
public class UIComponent : MonoBehaviour {
    private RectTransform Rect;
    /// <summary>
    /// When false, AnchorUIToCorners leaves this element's anchors unchanged.
    /// </summary>
    public bool AnchorToCorners = true;

    /// <summary>
    /// Moves the anchors onto the element's own corners and zeroes the offsets, so it keeps its
    /// size and place and from then on scales with its parent.
    /// </summary>
    public void SetAnchorToCorners() {
        Rect = GetComponent<RectTransform>();
        RectTransform parent = Rect.parent as RectTransform;
        float width = parent.rect.width, height = parent.rect.height;

        Rect.anchorMin = new Vector2(Rect.anchorMin.x + Rect.offsetMin.x / width, Rect.anchorMin.y + Rect.offsetMin.y / height);
        Rect.anchorMax = new Vector2(Rect.anchorMax.x + Rect.offsetMax.x / width, Rect.anchorMax.y + Rect.offsetMax.y / height);
        Rect.offsetMin = Rect.offsetMax = Vector2.zero;
    }
}
