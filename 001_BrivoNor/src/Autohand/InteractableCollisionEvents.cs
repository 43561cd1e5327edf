using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Autohand
{
    /// <summary>Sent when an object is collided that has a Grabbable on it</summary>
    public delegate void CollisionEvent(GameObject from);
}
