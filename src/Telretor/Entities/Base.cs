/*
 * Gives a GameObject one set of colour, fade, position, rotation, scale, flip and fill accessors.
 * Each call checks which Unity components are on the object at that moment and reads or writes the
 * matching property. Colour and fade calls pass the work to per-component overloads, so a subclass
 * can override one component type at a time. Position goes through anchoredPosition3D when a
 * RectTransform is present and through localPosition otherwise. Single-axis setters read the other
 * axes back and call the full setter, and each Lerp method moves the value one step toward its
 * target. Nothing is cached; every call looks the components up again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Telretor.Entities
{
    public class Base : MonoBehaviour
    {
        /// <summary>
        /// Returns the colour of the first component found in this order: Text, Camera, Image,
        /// SpriteRenderer, MeshRenderer. With none of them it returns black, and an object that has
        /// only a TextMesh also reports black.
        /// </summary>
        public virtual Color GetColor()
        {
            if (GetComponent<Text>())
            {
                return GetComponent<Text>().color;
            }

            // Inside this namespace, Camera means the Camera entity, which C# prefers over the
            // imported UnityEngine.Camera. This branch is taken when that entity is on the object,
            // and it then reads the background colour of the Unity Camera on the same object.
            if (GetComponent<Camera>())
            {
                return GetComponent<UnityEngine.Camera>().backgroundColor;
            }

            if (GetComponent<Image>())
            {
                return GetComponent<Image>().color;
            }

            if (GetComponent<SpriteRenderer>())
            {
                return GetComponent<SpriteRenderer>().color;
            }

            if (GetComponent<MeshRenderer>())
            {
                // The material property gives this renderer its own material instance on first
                // access, so reading it here can create that copy.
                return GetComponent<MeshRenderer>().material.color;
            }

            return Color.black;
        }

        /// <summary>
        /// Converts doubles to floats in a Color. Alpha defaults to 1, so SetColor(1, 0, 0) gives
        /// opaque red.
        /// </summary>
        public virtual void SetColor(double r, double g, double b, double a = 1.0f)
        {
            SetColor(new Color((float)r, (float)g, (float)b, (float)a));
        }

        /// <summary>
        /// Unlike GetColor, this writes every matching component, not just the first one. An object
        /// with both an Image and a Text gets the colour on both.
        /// </summary>
        public virtual void SetColor(Color color)
        {
            if (GetComponent<SpriteRenderer>())
            {
                SetColor(GetComponent<SpriteRenderer>(), color);
            }

            if (GetComponent<Image>())
            {
                SetColor(GetComponent<Image>(), color);
            }

            if (GetComponent<MeshRenderer>())
            {
                SetColor(GetComponent<MeshRenderer>(), color);
            }

            if (GetComponent<Text>())
            {
                SetColor(GetComponent<Text>(), color);
            }

            if (GetComponent<TextMesh>())
            {
                SetColor(GetComponent<TextMesh>(), color);
            }

            // As in GetColor, the check looks for the Camera entity, while the write goes to the
            // Unity Camera's background colour.
            if (GetComponent<Camera>())
            {
                SetColor(GetComponent<UnityEngine.Camera>(), color);
            }
        }

        public virtual void SetColor(UnityEngine.Camera component, Color color)
        {
            component.backgroundColor = color;
        }

        public virtual void SetColor(SpriteRenderer component, Color color)
        {
            component.color = color;
        }

        public virtual void SetColor(Image component, Color color)
        {
            component.color = color;
        }

        public virtual void SetColor(MeshRenderer component, Color color)
        {
            // Writes the shader property _BaseColor, so the visible effect depends on the shader
            // having that property. Going through material changes only this renderer's own
            // instance, not other objects that share the material asset.
            component.material.SetColor("_BaseColor", color);
        }

        public virtual void SetColor(Text component, Color color)
        {
            component.color = color;
        }

        public virtual void SetColor(TextMesh component, Color color)
        {
            component.color = color;
        }

        /// <summary>
        /// Uses the same component order as SetFade and returns 0 when none of the six components
        /// is present.
        /// </summary>
        public virtual float GetFade()
        {
            // A CanvasGroup is read first, as SetFade writes it first.
            if (GetComponent<CanvasGroup>())
            {
                return GetFade(GetComponent<CanvasGroup>());
            }

            if (GetComponent<SpriteRenderer>())
            {
                return GetFade(GetComponent<SpriteRenderer>());
            }

            if (GetComponent<Image>())
            {
                return GetFade(GetComponent<Image>());
            }

            if (GetComponent<MeshRenderer>())
            {
                return GetFade(GetComponent<MeshRenderer>());
            }

            if (GetComponent<Text>())
            {
                return GetFade(GetComponent<Text>());
            }

            if (GetComponent<TextMesh>())
            {
                return GetFade(GetComponent<TextMesh>());
            }

            return 0.0f;
        }

        public virtual float GetFade(SpriteRenderer component)
        {
            return component.color.a;
        }

        public virtual float GetFade(Image component)
        {
            return component.color.a;
        }

        public virtual float GetFade(TextMesh component)
        {
            return component.color.a;
        }

        public virtual float GetFade(Text component)
        {
            return component.color.a;
        }

        public virtual float GetFade(MeshRenderer component)
        {
            return component.material.color.a;
        }

        public virtual float GetFade(CanvasGroup component)
        {
            return component.alpha;
        }

        /// <summary>
        /// Writes only the first component found: CanvasGroup, SpriteRenderer, Image, MeshRenderer,
        /// Text, TextMesh. With a CanvasGroup, the child graphics keep their own alpha and the
        /// group alpha multiplies over them. With none of these components the call does nothing.
        /// </summary>
        public virtual void SetFade(double fade)
        {
            if (GetComponent<CanvasGroup>())
            {
                SetFade(GetComponent<CanvasGroup>(), fade);
            }
            else if (GetComponent<SpriteRenderer>())
            {
                SetFade(GetComponent<SpriteRenderer>(), fade);
            }
            else if (GetComponent<Image>())
            {
                SetFade(GetComponent<Image>(), fade);
            }
            else if (GetComponent<MeshRenderer>())
            {
                SetFade(GetComponent<MeshRenderer>(), fade);
            }
            else if (GetComponent<Text>())
            {
                SetFade(GetComponent<Text>(), fade);
            }
            else if (GetComponent<TextMesh>())
            {
                SetFade(GetComponent<TextMesh>(), fade);
            }
        }

        public virtual void SetFade(SpriteRenderer component, double fade)
        {
            // Only alpha changes; the current RGB is kept. For example, fade 0.5 on (1, 0, 0, 1)
            // gives (1, 0, 0, 0.5).
            component.color = new Color(component.color.r, component.color.g, component.color.b, (float)fade);
        }

        public virtual void SetFade(Image component, double fade)
        {
            component.color = new Color(component.color.r, component.color.g, component.color.b, (float)fade);
        }

        public virtual void SetFade(TextMesh component, double fade)
        {
            component.color = new Color(component.color.r, component.color.g, component.color.b, (float)fade);
        }

        public virtual void SetFade(Text component, double fade)
        {
            component.color = new Color(component.color.r, component.color.g, component.color.b, (float)fade);
        }

        public virtual void SetFade(MeshRenderer component, double fade)
        {
            // Color is a struct, so the code copies it, changes its alpha and writes it back.
            // Changing alpha on the copy alone would never reach the material.
            var color = component.material.GetColor("_BaseColor");
            color.a = (float)fade;

            component.material.SetColor("_BaseColor", color);
        }

        public virtual void SetFade(CanvasGroup component, double fade)
        {
            component.alpha = (float)fade;
        }

        /// <summary>
        /// UI objects are placed by anchoredPosition3D, which is measured from their anchors. Other
        /// objects are placed by localPosition, relative to their parent.
        /// </summary>
        public virtual Vector3 GetPosition()
        {
            if (GetComponent<RectTransform>() == null)
            {
                return transform.localPosition;
            }
            else
            {
                return GetComponent<RectTransform>().anchoredPosition3D;
            }
        }

        public virtual float GetPositionX()
        {
            if (GetComponent<RectTransform>() == null)
            {
                return transform.localPosition.x;
            }
            else
            {
                return GetComponent<RectTransform>().anchoredPosition.x;
            }
        }

        public virtual float GetPositionY()
        {
            if (GetComponent<RectTransform>() == null)
            {
                return transform.localPosition.y;
            }
            else
            {
                return GetComponent<RectTransform>().anchoredPosition.y;
            }
        }

        public virtual float GetPositionZ()
        {
            // z is read from localPosition for both kinds of object; on a RectTransform this is
            // the same z that anchoredPosition3D carries.
            return transform.localPosition.z;
        }

        public virtual void SetPosition(Vector3 position)
        {
            if (GetComponent<RectTransform>() == null)
            {
                transform.localPosition = position;
            }
            else
            {
                GetComponent<RectTransform>().anchoredPosition3D = position;
            }
        }

        public virtual void SetPosition(double x, double y, double z)
        {
            SetPosition(new Vector3((float)x, (float)y, (float)z));
        }

        public virtual void SetPosition(double x, double y)
        {
            // Goes through the Vector2 overload, which keeps the current z.
            SetPosition(new Vector2((float)x, (float)y));
        }

        public virtual void SetPosition(Vector2 position)
        {
            // Example: at (3, 4, 5), SetPosition(new Vector2(1, 2)) reads back z = 5 and writes
            // (1, 2, 5).
            SetPosition(new Vector3(position.x, position.y, GetPositionZ()));
        }

        public virtual void SetPositionX(double x)
        {
            // Reads y back and lets the Vector2 overload keep z. At (3, 4, 5), SetPositionX(10)
            // writes (10, 4, 5).
            SetPosition(new Vector2((float)x, GetPositionY()));
        }

        public virtual void SetPositionY(double y)
        {
            SetPosition(new Vector2(GetPositionX(), (float)y));
        }

        public virtual void SetPositionZ(double z)
        {
            // Reads x and y back so that only z changes.
            SetPosition(new Vector3(GetPositionX(), GetPositionY(), (float)z));
        }

        /// <summary>
        /// Takes one interpolation step per call, with the factor clamped to 0..1 by Vector3.Lerp.
        /// Called each frame with 0.5, x starting at 0 and heading for 10 goes 5, 7.5, 8.75,
        /// halving the remaining gap each time.
        /// </summary>
        public virtual void LerpPosition(Vector3 target, float lerpFactor)
        {
            SetPosition(Vector3.Lerp(GetPosition(), target, lerpFactor));
        }

        public virtual void LerpPositionX(float target, float lerpFactor)
        {
            SetPositionX(Mathf.Lerp(GetPositionX(), target, lerpFactor));
        }

        public virtual void LerpPositionY(float target, float lerpFactor)
        {
            SetPositionY(Mathf.Lerp(GetPositionY(), target, lerpFactor));
        }

        public virtual void LerpPositionZ(float target, float lerpFactor)
        {
            SetPositionZ(Mathf.Lerp(GetPositionZ(), target, lerpFactor));
        }

        /// <summary>
        /// Returns the Image's fillAmount, the drawn share of a filled Image. Without an Image it
        /// returns 0.
        /// </summary>
        public virtual float GetProgress()
        {
            if (GetComponent<Image>())
            {
                return GetComponent<Image>().fillAmount;
            }

            return 0.0f;
        }

        /// <summary>
        /// Without an Image the call does nothing.
        /// </summary>
        public virtual void SetProgress(double value)
        {
            if (GetComponent<Image>())
            {
                GetComponent<Image>().fillAmount = (float)value;
            }
        }

        /// <summary>
        /// These are Euler angles derived from the stored rotation, so they come back in 0..360 and
        /// can differ from what was set. For example, -90 reads back as 270.
        /// </summary>
        public virtual Vector3 GetRotation()
        {
            return transform.localEulerAngles;
        }

        public virtual float GetRotationX()
        {
            return transform.localEulerAngles.x;
        }

        public virtual float GetRotationY()
        {
            return transform.localEulerAngles.y;
        }

        public virtual float GetRotationZ()
        {
            return transform.localEulerAngles.z;
        }

        public virtual void SetRotation(Vector3 rotation)
        {
            transform.localEulerAngles = rotation;
        }

        public virtual void SetRotation(Quaternion rotation)
        {
            transform.localRotation = rotation;
        }

        public virtual void SetRotation(double x, double y, double z)
        {
            transform.localEulerAngles = new Vector3((float)x, (float)y, (float)z);
        }

        public virtual void SetRotation(double rotation)
        {
            // Single-angle form for flat objects: it sets z and resets x and y to 0, dropping any
            // tilt.
            transform.localEulerAngles = new Vector3(0.0f, 0.0f, (float)rotation);
        }

        public virtual void SetRotationX(double rotation)
        {
            // The y and z angles are read back from the current rotation and written again
            // unchanged.
            transform.localEulerAngles = new Vector3((float)rotation, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }

        public virtual void SetRotationY(double rotation)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, (float)rotation, transform.localEulerAngles.z);
        }

        public virtual void SetRotationZ(double rotation)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, (float)rotation);
        }

        public virtual void LerpRotation(Vector3 target, float lerpFactor)
        {
            // Slerps between quaternions, so the turn follows the shortest arc and avoids the jump
            // at 360 that interpolating Euler angles would hit.
            SetRotation(Quaternion.Slerp(transform.localRotation, Quaternion.Euler(target), lerpFactor));
        }

        public virtual void LerpRotationX(float target, float lerpFactor)
        {
            // LerpAngle takes the short way round. From 350 toward 10 with factor 0.5 it moves 10
            // degrees to 360 instead of swinging back through 180.
            SetRotationX(Mathf.LerpAngle(GetRotationX(), target, lerpFactor));
        }

        public virtual void LerpRotationY(float target, float lerpFactor)
        {
            SetRotationY(Mathf.LerpAngle(GetRotationY(), target, lerpFactor));
        }

        public virtual void LerpRotationZ(float target, float lerpFactor)
        {
            SetRotationZ(Mathf.LerpAngle(GetRotationZ(), target, lerpFactor));
        }

        public virtual Vector3 GetScale()
        {
            return transform.localScale;
        }

        public virtual float GetScaleX()
        {
            return transform.localScale.x;
        }

        public virtual float GetScaleY()
        {
            return transform.localScale.y;
        }

        public virtual float GetScaleZ()
        {
            return transform.localScale.z;
        }

        public virtual void SetScale(double scale)
        {
            // Applies one value to all three axes; SetScale(2) writes (2, 2, 2).
            SetScale(new Vector3((float)scale, (float)scale, (float)scale));
        }

        public virtual void SetScale(double x, double y, double z)
        {
            SetScale(new Vector3((float)x, (float)y, (float)z));
        }

        public virtual void SetScale(Vector3 scale)
        {
            transform.localScale = scale;
        }

        public virtual void SetScaleX(double scale)
        {
            // Keeps y and z by reading them back. From (1, 2, 3), SetScaleX(5) writes (5, 2, 3).
            SetScale(new Vector3((float)scale, GetScaleY(), GetScaleZ()));
        }

        public virtual void SetScaleY(double scale)
        {
            SetScale(new Vector3(GetScaleX(), (float)scale, GetScaleZ()));
        }

        public virtual void SetScaleZ(double scale)
        {
            SetScale(new Vector3(GetScaleX(), GetScaleY(), (float)scale));
        }

        public virtual bool GetFlipX()
        {
            // All four flip methods use the SpriteRenderer directly, with no presence check, so
            // they need one on the object.
            return GetComponent<SpriteRenderer>().flipX;
        }

        public virtual bool GetFlipY()
        {
            return GetComponent<SpriteRenderer>().flipY;
        }

        public virtual void SetFlipX(bool state)
        {
            GetComponent<SpriteRenderer>().flipX = state;
        }

        public virtual void SetFlipY(bool state)
        {
            GetComponent<SpriteRenderer>().flipY = state;
        }

        public virtual void LerpScale(Vector3 target, float lerpFactor)
        {
            // Moves the scale one clamped step toward the target per call, the same way
            // LerpPosition moves position.
            SetScale(Vector3.Lerp(GetScale(), target, lerpFactor));
        }

        public virtual void LerpScaleX(float target, float lerpFactor)
        {
            SetScaleX(Mathf.Lerp(GetScaleX(), target, lerpFactor));
        }

        public virtual void LerpScaleY(float target, float lerpFactor)
        {
            SetScaleY(Mathf.Lerp(GetScaleY(), target, lerpFactor));
        }

        public virtual void LerpScaleZ(float target, float lerpFactor)
        {
            SetScaleZ(Mathf.Lerp(GetScaleZ(), target, lerpFactor));
        }
    }
}
