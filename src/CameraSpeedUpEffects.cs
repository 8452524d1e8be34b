using DG.Tweening;

/// <summary>
/// The speed-up look after a landing with flips: the camera's field of view widens, holds and
/// eases back; a perfect landing widens it more and for longer.
/// </summary>
public class CameraSpeedUpEffects : MonoSingletonBase<CameraSpeedUpEffects>
{
    private float normalFieldOfView = 60f;
    private float fieldOfView = 60f;

    private Sequence effect;

    public void ShowEffect(bool perfect)
    {
        effect.Kill();
        effect = DOTween.Sequence();
        effect.Append(DOTween.To(() => fieldOfView, v => fieldOfView = v, normalFieldOfView + (perfect ? 20f : 10f), 0.2f));
        effect.AppendInterval(perfect ? 1f : 0.5f);
        effect.Append(DOTween.To(() => fieldOfView, v => fieldOfView = v, normalFieldOfView, 0.3f));
    }
}
