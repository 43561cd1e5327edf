/*
 * Callback signatures taking a Hand, optionally with a GameObject or Grabbable.
 */
using UnityEngine;

namespace Autohand
{
    public delegate void HandEvent(Hand hand);

    public delegate void HandGameObjectEvent(Hand hand, GameObject other);

    public delegate void HandGrabEvent(Hand hand, Grabbable grabbable);
}
