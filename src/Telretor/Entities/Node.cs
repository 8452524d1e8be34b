using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Telretor.Entities
{
    /// <summary>
    /// A scene node: shown by Create, hidden by Destroy, with tween steps that Sequence plays in
    /// order. Its sequences are kept so StopTween / StopTweens end only this node's tweens.
    /// </summary>
    public class Node : Base
    {
        private readonly List<Tween> tweens = new List<Tween>();

        public void Create()
        {
            gameObject.SetActive(true);
            OnCreate();
        }

        public void Destroy()
        {
            OnDestroy();
            gameObject.SetActive(false);
        }

        // A node starts and ends without tweens left over from an earlier showing.
        protected virtual void OnCreate()
        {
            StopTweens();
        }

        // Also Unity's message when the object is destroyed.
        protected virtual void OnDestroy()
        {
            StopTweens();
        }

        public virtual void SetSprite(Sprite sprite)
        {
            if (GetComponent<Image>())
            {
                GetComponent<Image>().sprite = sprite;
            }

            if (GetComponent<SpriteRenderer>())
            {
                GetComponent<SpriteRenderer>().sprite = sprite;
            }
        }

        /// <summary>
        /// Plays the steps one after another; a step made by Name gives the sequence its id.
        /// </summary>
        public Tween Sequence(params Tween[] steps)
        {
            Sequence sequence = DOTween.Sequence();
            foreach (Tween step in steps)
            {
                sequence.Append(step);
                if (step.id != null)
                {
                    sequence.SetId(step.id);
                }
            }

            tweens.RemoveAll(t => !t.IsActive());
            tweens.Add(sequence);
            return sequence;
        }

        public Tween Scale(double duration, double scale)
        {
            return transform.DOScale((float)scale, (float)duration);
        }

        public Tween Delay(double seconds)
        {
            return DOTween.Sequence().AppendInterval((float)seconds);
        }

        public Tween Finish(Action callback)
        {
            return DOTween.Sequence().AppendCallback(() => callback());
        }

        public Tween Name(string id)
        {
            return DOTween.Sequence().SetId(id);
        }

        public void StopTween(string id)
        {
            foreach (Tween tween in tweens.FindAll(t => id.Equals(t.id)))
            {
                tween.Kill();
                tweens.Remove(tween);
            }
        }

        public void StopTweens()
        {
            foreach (Tween tween in tweens)
            {
                tween.Kill();
            }

            tweens.Clear();
        }
    }
}
