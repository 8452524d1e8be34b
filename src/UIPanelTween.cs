using DG.Tweening;
using UnityEngine;

// The open tween of a panel: while enabled, the panel pops in from a smaller scale each time it shows.
public class UIPanelTween : MonoBehaviour
{
    public bool TweenEnabled { private get; set; } = true;

    void OnEnable()
    {
        if (!TweenEnabled)
            return;
        transform.DOKill();
        transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
    }
}
