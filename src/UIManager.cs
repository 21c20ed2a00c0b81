/*
 * Finds every active UIComponent and re-anchors to its own corners each one with AnchorToCorners
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
    public void AnchorUIToCorners() {
        UIComponent[] uiComponents = FindObjectsOfType<UIComponent>();

        foreach (UIComponent u in uiComponents) {
            if (u.AnchorToCorners)
                u.SetAnchorToCorners();
        }
    }
}
