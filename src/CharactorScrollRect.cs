/*
 * Forwards the end of a drag on the character strip to CarSelectPanel's snap logic, and completes
 * the character guide if it is unfinished and at step 3.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CharactorScrollRect : MonoBehaviour,IEndDragHandler
{
    public void OnEndDrag(PointerEventData data) {
        CarSelectPanel.Instance.CharactoerScrollRectDragEnd();
        if (!PlayerData.Instance.IsFinishCharacterGuide) {
            if (GuidePanel.Instance.charactorStep == 3) {
                GuidePanel.Instance.FinishCharactorGuide();
            }
        }
    }
}
