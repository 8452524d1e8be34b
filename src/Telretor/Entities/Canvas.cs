/*
 * Node entity, marked IRemovable, that adds no members of its own.
 */
using UnityEngine;

namespace Telretor.Entities
{
    public class Canvas : Node, IRemovable
    {
    }
}
