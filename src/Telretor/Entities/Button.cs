/*
 * Turns Unity event-system pointer and select callbacks into button behaviour. A press cross-fades
 * targetGraphic to pressedColor, swaps sprites, starts a scale tween, shifts the child objects by
 * contentOffset, and fires both the inspector UnityEvents and the static button events. The active
 * flag marks a press in progress: pointer down sets it, and pointer up or focus loss clears it.
 * While it is set, enter and exit reactions run and Update raises pointerMove every frame.
 * isContentMoved pairs each content shift with exactly one shift back, whichever of up, exit or
 * focus loss comes first.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Telretor.Entities
{
    using Events = Telretor.Application.Events;
    public class Button : Node, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler
    {
        [Header("Button references")]
        public ButtonSprites buttonSprites;
        public ButtonScale buttonScale;

        /// <summary>
        /// This graphic is tinted with normalColor or pressedColor through CrossFadeColor over
        /// fadeDuration seconds, including alpha. The tint multiplies the graphic's own colour.
        /// </summary>
        public Graphic targetGraphic;
        public float fadeDuration;

        [Header("Button events")]
        public UnityEvent pointerClick;
        public UnityEvent pointerUp;
        public UnityEvent pointerDown;
        public UnityEvent pointerMove;

        [Tooltip("If toggled, then handlers which subscribed as to default button will not react to static events")]
        public bool disableStaticHandlers;

        [HideInInspector] public bool useCustomSounds;

        [Header("Button settings")]
        protected bool interactable = true;

        public Color normalColor = Color.white;
        public Color pressedColor = Color.white;

        /// <summary>
        /// Added to every direct child's localPosition while the button is pressed and subtracted
        /// on release. For example, (0, -4, 0) moves a child at y = 10 down to 6 and then back.
        /// </summary>
        [SerializeField] protected Vector3 contentOffset;
        /// <summary>
        /// When false, pointer down leaves the content in place, and exit and up have nothing to
        /// move back.
        /// </summary>
        [SerializeField] protected bool isDependentContent = true;

        /// <summary>
        /// Stays true from pointer down until pointer up or focus loss, whether or not the button
        /// is interactable.
        /// </summary>
        protected bool active = false;
        /// <summary>
        /// Set after the content is shifted and cleared when it is shifted back, so the reverse
        /// shift happens only once even if exit, up and focus loss all arrive.
        /// </summary>
        private bool isContentMoved;

        [Serializable]
        public struct ButtonSprites
        {
            public Sprite onPointerEnter;
            public Sprite onPointerExit;
            public Sprite onPointerDown;
            public Sprite onPointerUp;
            public Sprite onPointerClick;
            public Sprite onSelect;
            public Sprite onDisabled;
            public Sprite onEnabled;
        }

        [Serializable]
        public struct ButtonScale
        {
            public ButtonScaleParameter onPointerEnter;
            public ButtonScaleParameter onPointerExit;
            public ButtonScaleParameter onPointerDown;
            public ButtonScaleParameter onPointerUp;
            public ButtonScaleParameter onPointerClick;
            public ButtonScaleParameter onSelect;
        }

        [Serializable]
        public struct ButtonScaleParameter
        {
            public double scale;
            public double time;
        }

        public void SetSprite(Sprite sprite)
        {
            // Shows the sprite only; exit and up return to onEnabled.
            GetComponent<Node>().SetSprite(sprite);
        }

        /// <summary>
        /// Losing focus can drop a pointer-up, so the press ends and colour, scale and content are
        /// reset right away to avoid a stuck pressed look.
        /// </summary>
        private void OnApplicationFocus(bool focus)
        {
            if (!focus)
            {
                active = false;
                if (isContentMoved)
                {
                    MoveContent(-contentOffset);
                    isContentMoved = false;
                }
                targetGraphic?.CrossFadeColor(normalColor, 0.0f, false, true);
                StopTween("button.animation");
                SetScale(1.0f);
            }
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            active = false;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public void OnPointerEnter(PointerEventData e)
        {
            // Enter and exit react only during a press, that is, when the pointer leaves or
            // returns while still held down.
            if (!active || !interactable)
            {
                return;
            }

            OnPointerEnter();
        }

        public void OnPointerExit(PointerEventData e)
        {
            if (!active || !interactable)
            {
                return;
            }

            OnPointerExit();
        }

        public void OnPointerDown(PointerEventData e)
        {
            // active is set before the interactable check, so Update keeps calling OnMove for a
            // disabled button, and OnMove then returns at once.
            active = true;

            if (!interactable)
            {
                return;
            }

            targetGraphic?.CrossFadeColor(pressedColor, fadeDuration, false, true);
            OnPointerDown();

            if(!disableStaticHandlers) Events.OnButtonDown();
        }

        public void OnPointerUp(PointerEventData e)
        {
            active = false;

            if (!interactable)
            {
                // A button disabled mid-press still lets go of its pressed colour and content.
                targetGraphic?.CrossFadeColor(normalColor, fadeDuration, false, true);
                if (isContentMoved)
                {
                    MoveContent(-contentOffset);
                    isContentMoved = false;
                }
                return;
            }
            targetGraphic?.CrossFadeColor(normalColor, fadeDuration, false, true);
            OnPointerUp();
            if(!disableStaticHandlers) Events.OnButtonUp();
        }

        public void OnPointerClick(PointerEventData e)
        {
            // The event system sends click after up, and only when press and release land on the
            // same object. So the up sprite and scale run before the click ones.
            if (!interactable)
            {
                return;
            }
            OnPointerClick();
            if(!disableStaticHandlers) Events.OnButtonClicked();
        }

        /// <summary>
        /// Called by Update every frame while a press is active.
        /// </summary>
        public void OnMove()
        {
            if (!interactable)
            {
                return;
            }

            OnPointerMove();
        }

        public void OnSelect(BaseEventData e)
        {
            if (!interactable)
            {
                return;
            }

            OnSelect();
        }

        protected virtual void OnPointerEnter()
        {
            OnPointerEnterSprites();
            OnPointerEnterScale();
        }

        /// <summary>
        /// Content moves back on exit, but re-entering while still held does not shift it again, so
        /// it stays at rest until the next press.
        /// </summary>
        protected virtual void OnPointerExit()
        {
            OnPointerExitSprites();
            OnPointerExitScale();

            if (isDependentContent)
            {
                if (isContentMoved)
                {
                    MoveContent(-contentOffset);
                    isContentMoved = false;
                }
            }
        }

        protected virtual void OnPointerDown()
        {
            // The UnityEvent fires before the sprite, scale and content changes.
            pointerDown?.Invoke();

            OnPointerDownSprites();
            OnPointerDownScale();

            if (isDependentContent)
            {
                MoveContent(contentOffset);
                isContentMoved = true;
            }
        }

        /// <summary>
        /// Shifts direct children only; deeper objects move along with their parents.
        /// </summary>
        private void MoveContent(Vector3 offset)
        {
            foreach (Transform child in transform)
            {
                child.localPosition = child.localPosition + offset;
            }
        }

        protected virtual void OnPointerUp()
        {
            pointerUp?.Invoke();

            OnPointerUpSprites();
            OnPointerUpScale();

            if (isDependentContent)
            {
                if (isContentMoved)
                {
                    MoveContent(-contentOffset);
                    isContentMoved = false;
                }
            }
        }

        protected virtual void OnPointerClick()
        {
            pointerClick?.Invoke();

            OnPointerClickSprites();
            OnPointerClickScale();
        }

        protected virtual void OnPointerMove()
        {
            pointerMove?.Invoke();
        }

        protected virtual void OnSelect()
        {
        }

        protected virtual void OnPointerEnterSprites()
        {
            if (buttonSprites.onPointerEnter != null)
            {
                SetSprite(buttonSprites.onPointerEnter);
            }
        }

        protected virtual void OnPointerExitSprites()
        {
            if (buttonSprites.onPointerExit != null)
            {
                SetSprite(buttonSprites.onPointerExit);
            }
            else
            {
                SetSprite(buttonSprites.onEnabled);
            }
        }

        protected virtual void OnPointerDownSprites()
        {
            if (buttonSprites.onPointerDown != null)
            {
                SetSprite(buttonSprites.onPointerDown);
            }
        }

        protected virtual void OnPointerUpSprites()
        {
            if (buttonSprites.onPointerUp != null)
            {
                SetSprite(buttonSprites.onPointerUp);
            }
            else
            {
                SetSprite(buttonSprites.onEnabled);
            }
        }

        protected virtual void OnPointerClickSprites()
        {
            if (buttonSprites.onPointerClick != null)
            {
                SetSprite(buttonSprites.onPointerClick);
            }
        }

        protected virtual void OnSelectSprites()
        {
            if (buttonSprites.onSelect != null)
            {
                SetSprite(buttonSprites.onSelect);
            }
        }

        /// <summary>
        /// Stops any running "button.animation" tween before starting a new one under that name, so
        /// a new state replaces the previous scale animation instead of stacking on it.
        /// </summary>
        protected virtual void OnPointerEnterScale()
        {
            if (buttonScale.onPointerEnter.scale != 0)
            {
                StopTween("button.animation");
                Sequence(Scale(buttonScale.onPointerEnter.time, buttonScale.onPointerEnter.scale), Name("button.animation"));
            }
        }

        protected virtual void OnPointerExitScale()
        {
            if (buttonScale.onPointerExit.scale != 0)
            {
                StopTween("button.animation");
                Sequence(Scale(buttonScale.onPointerExit.time, buttonScale.onPointerExit.scale), Name("button.animation"));
            }
        }

        protected virtual void OnPointerDownScale()
        {
            if (buttonScale.onPointerDown.scale != 0)
            {
                StopTween("button.animation");
                Sequence(Scale(buttonScale.onPointerDown.time, buttonScale.onPointerDown.scale), Name("button.animation"));
            }
        }

        protected virtual void OnPointerUpScale()
        {
            if (buttonScale.onPointerUp.scale != 0)
            {
                StopTween("button.animation");
                Sequence(Scale(buttonScale.onPointerUp.time, buttonScale.onPointerUp.scale), Name("button.animation"));
            }
        }

        protected virtual void OnPointerClickScale()
        {
            if (buttonScale.onPointerClick.scale != 0)
            {
                StopTween("button.animation");
                Sequence(Scale(buttonScale.onPointerClick.time, buttonScale.onPointerClick.scale), Name("button.animation"));
            }
        }

        protected virtual void OnSelectScale()
        {
            if (buttonScale.onSelect.scale != 0)
            {
                StopTween("button.animation");
                Sequence(Scale(buttonScale.onSelect.time, buttonScale.onSelect.scale), Name("button.animation"));
            }
        }

        protected virtual void OnInteractionsEnable()
        {
            // Also sets interactable itself, so a caller reaching this through SetInteractions or
            // EnableInteractions ends with the flag matching the sprite.
            if (buttonSprites.onEnabled != null)
            {
                SetSprite(buttonSprites.onEnabled);
            }

            interactable = true;
        }

        protected virtual void OnInteractionsDisable()
        {
            if (buttonSprites.onDisabled != null)
            {
                SetSprite(buttonSprites.onDisabled);
            }

            interactable = false;
        }

        public virtual void EnableInteractions()
        {
            interactable = true;
            OnInteractionsEnable();
        }

        public virtual void DisableInteractions()
        {
            interactable = false;
            OnInteractionsDisable();
        }

        public virtual void SetInteractions(bool interactable)
        {
            // Assigns the flag, then runs the matching hook, which switches to onEnabled or
            // onDisabled when that sprite is set.
            this.interactable = interactable;

            if (this.interactable)
            {
                OnInteractionsEnable();
            }
            else
            {
                OnInteractionsDisable();
            }
        }

        public virtual bool IsInteractable()
        {
            return interactable;
        }

        protected virtual void Update()
        {
            // Raises OnMove every frame between pointer down and pointer up, whether or not the
            // pointer actually moves.
            if (active)
            {
                OnMove();
            }
        }
    }
}
