// Stand-in for the Autohand VR interaction package (Autohand): called members only, pressed by the host.
using UnityEngine;
using UnityEngine.Events;

namespace Autohand
{
    public class Hand : MonoBehaviour
    {
    }

    public class Grabbable : MonoBehaviour
    {
    }

    public class PlacePoint : MonoBehaviour
    {
    }

    public class Stabber : MonoBehaviour
    {
    }

    public class Stabbable : MonoBehaviour
    {
    }

    /// <summary>
    /// The player's body: it is moved and turned as a whole, standing upright, and walks the way the head faces as
    /// the left thumbstick is pushed (here the thumbstick is the keyboard's W/A/S/D, the Horizontal and Vertical axes).
    /// </summary>
    public class AutoHandPlayer : MonoBehaviour
    {
        /// <summary>Metres a second with the thumbstick pushed all the way.</summary>
        public float moveSpeed = 2f;

        private void Update()
        {
            var head = Camera.main != null ? Camera.main.transform : transform;
            var forward = Vector3.ProjectOnPlane(head.forward, Vector3.up).normalized;
            var right = Vector3.ProjectOnPlane(head.right, Vector3.up).normalized;
            transform.position += (forward * Input.GetAxis("Vertical") + right * Input.GetAxis("Horizontal")) * moveSpeed * Time.deltaTime;
        }

        public void SetPosition(Vector3 position) => transform.position = position;

        public void SetRotation(Quaternion rotation) => transform.rotation = Quaternion.Euler(0f, rotation.eulerAngles.y, 0f);
    }

    /// <summary>
    /// A button a hand pushes in; it stays in until ReleaseButton. A hand cannot reach it while its
    /// collider, object or component is off.
    /// </summary>
    public class HandTouchButton : MonoBehaviour
    {
        public UnityEvent pressed = new UnityEvent();
        public UnityEvent unpressed = new UnityEvent();

        public bool Pressed { get; private set; }

        /// <summary>A hand touching the button (the host's side).</summary>
        public void PressButton()
        {
            var touchCollider = GetComponent<Collider>();
            if (Pressed || !isActiveAndEnabled || (touchCollider != null && !touchCollider.enabled))
                return;

            Pressed = true;
            pressed.Invoke();
        }

        public void ReleaseButton()
        {
            if (!Pressed)
                return;

            Pressed = false;
            unpressed.Invoke();
        }
    }
}

namespace Autohand.Demo
{
    public class Smasher : MonoBehaviour
    {
    }

    public class Smash : MonoBehaviour
    {
    }
}
