/*
 * Bobs the child camera while the player walks, with a strength that follows
 * PlayerController.Inertia. Each Update picks a target strength, which is zero when the player is
 * not walking. It eases toward that target and writes the scaled footstep offset as the camera's
 * local position.
 */
using PC.Movement;
using UnityEngine;

namespace PC.Camera
{
    public class CameraBobbing : MonoBehaviour
    {
        [SerializeField, Range(0.0f, 30.1f)] private float frequencyX = 10f;
        [SerializeField, Range(0.0f, 0.1f)] private float amplitudeX = 0.015f;

        [SerializeField, Range(0.0f, 30.1f)] private float frequencyY = 10f;
        [SerializeField, Range(0.0f, 0.1f)] private float amplitudeY = 0.015f;

        [SerializeField] private float globalMultiplier = 1.5f;
        [SerializeField] private float animationSpeed = 6f;

        private Vector3 forcedPosition;

        private int forcedFrames;
        private Transform mainCam;
        private float desiredMultiplier;
        private float multiplier = 0.0f;

        void Start()
        {
            forcedPosition = Vector3.zero;
            mainCam = GetComponentInChildren<UnityEngine.Camera>().transform;
        }

        void Update()
        {
            if (PlayerController.Walking)
            {
                // Inertia from 0 to 9 is remapped onto a 0 to 1 strength.
                desiredMultiplier = Extension.Remap(PlayerController.Inertia, 0f, 9f, 0f, 1f);
            }
            else
            {
                desiredMultiplier = 0f;
            }

            // Each frame closes deltaTime*animationSpeed of the gap, about 10% at 60 fps with the
            // default 6, so the bob fades in and out instead of snapping.
            multiplier = Mathf.Lerp(multiplier, desiredMultiplier, Time.deltaTime * animationSpeed);
            PlayMotion();
        }

        public void ForceCameraLookAt(Vector3 pos)
        {
            forcedPosition = pos;
            forcedFrames = 10;
        }

        /// <summary>
        /// Gets the footstep motion
        /// </summary>
        /// <returns>The motion vector</returns>
        public Vector3 FootStepMotion()
        {
            Vector3 pos = new Vector3();
            // With equal frequencies, x swings at half y's rate and twice its amplitude, tracing a
            // figure eight; the defaults give 0.03 sideways against 0.015 vertically.
            pos.x += Mathf.Cos(Time.time * frequencyX * 0.5f) * amplitudeX * 2;
            pos.y += Mathf.Sin(Time.time * frequencyY) * amplitudeY;
            return pos;
        }

        /// <summary>
        /// Play the footstep motion
        /// </summary>
        private void PlayMotion()
        {
            // Overwrites the camera's local position, so any other local offset on it is lost; at
            // zero strength it rests at the parent's origin.
            mainCam.localPosition = FootStepMotion() * multiplier * globalMultiplier;
        }
    }
}
