/*
 * Shows a message that fades in, stays, then fades out and hides itself, all driven by a
 * coroutine. Start hides the object unless Toasting is set. Enabling the object with StartToasting
 * set runs MakeToast, which keeps Toasting true until the object hides again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[DisallowMultipleComponent]
public class Toast : MonoBehaviour {
    public bool Toasting;
    public bool StartToasting;
    public Image ToastImage;
    public Text ToastText;
    public string Message;
    public float ToastFadeDuration = 0.25f;
    public float ToastDuration = 2;

    private void Start() {
        // Hidden from the start unless already toasting; it only reappears when enabled with StartToasting set.
        if(!Toasting)
            Deactivate();
    }

    private void Deactivate() {
        gameObject.SetActive(false);
    }

    private void OnEnable() {
        if(StartToasting)
            StartCoroutine(MakeToast());
    }

    private IEnumerator MakeToast() {
        // Cleared so that enabling the object again replays nothing unless StartToasting is set
        // anew.
        StartToasting = false;
        ToastText.text = Message;
        Toasting = true;
        // Drops alpha to zero almost at once so the fade-in always starts from transparent.
        ToastImage.CrossFadeAlpha(0, 0.01f, false);
        ToastText.CrossFadeAlpha(0, 0.01f, false);
        gameObject.SetActive(true);
        ToastImage.CrossFadeAlpha(1, ToastFadeDuration, false);
        ToastText.CrossFadeAlpha(1, ToastFadeDuration, false);

        // Fully visible after the fade-in; with defaults the fade-out begins after 0.25 + 2 = 2.25
        // seconds.
        yield return new WaitForSeconds(ToastFadeDuration);
        yield return new WaitForSeconds(ToastDuration);

        ToastImage.CrossFadeAlpha(0, ToastFadeDuration, false);
        ToastText.CrossFadeAlpha(0, ToastFadeDuration, false);

        yield return new WaitForSeconds(ToastFadeDuration);
        gameObject.SetActive(false);
        Toasting = false;
    }
}
