// Stand-in for the bought EasyTween UI animation asset: no tween is drawn; opening and closing a
// panel shows or hides its GameObject at once.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public float animationDuration = 1f;
    public bool unscaledTime;

    /// <summary>Flips the panel between shown and hidden, starting from the object's activeSelf.</summary>
    public void OpenCloseObjectAnimation() => gameObject.SetActive(!gameObject.activeSelf);

    public void SetAnimatioDuration(float duration) => animationDuration = duration;

    public void SetUnscaledTimeAnimation(bool unscaled) => unscaledTime = unscaled;
}
