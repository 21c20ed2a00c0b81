using UnityEngine;

[RequireComponent(typeof(RectTransform))]
[DisallowMultipleComponent]
public class UIComponent : MonoBehaviour {
    private RectTransform Rect;
    /// <summary>
    /// When false, AnchorUIToCorners leaves this element's anchors unchanged.
    /// </summary>
    public bool AnchorToCorners = true;
}
