/*
 * Node entity, marked IRemovable, exposing the first Unity Camera on itself or its children.
 */
using UnityEngine;

namespace Telretor.Entities
{
    public class Camera : Node, IRemovable
    {
        public virtual UnityEngine.Camera GetCamera() => GetComponentInChildren<UnityEngine.Camera>();
    }
}
