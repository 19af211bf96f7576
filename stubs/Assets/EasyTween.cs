// Stand-in for the bought EasyTween UI animation asset: no tween is drawn; opening and closing a
// panel shows or hides its GameObject at once.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public float animationDuration = 1f;
    public bool unscaledTime;
    /// <summary>Open or closed as the scene places it; a SetActive from elsewhere leaves it.</summary>
    public bool opened;

    /// <summary>Flips the open state and shows or hides the panel to match.</summary>
    public void OpenCloseObjectAnimation()
    {
        opened = !opened;
        gameObject.SetActive(opened);
    }

    public void SetAnimatioDuration(float duration) => animationDuration = duration;

    public void SetUnscaledTimeAnimation(bool unscaled) => unscaledTime = unscaled;
}
