/*
 * Base page whose Show and Hide toggle the GameObject's active state, with empty Init and
 * PageUpdate hooks for subclasses.
 */
using UnityEngine;

public class BasePage : MonoBehaviour
{

    public virtual void Init()
    {

    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public virtual void PageUpdate(float dt)
    {

    }
}
