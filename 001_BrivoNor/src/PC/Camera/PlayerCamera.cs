/*
 * Keeps this rig on the player and zooms the child camera while the right mouse button is held.
 * Update reads input, then eases the field of view toward zoomedFOV or defaultFOV. LateUpdate runs
 * after every Update and copies the player's position, so the rig uses this frame's movement.
 */
using NaughtyAttributes;
using PC.Movement;
using UnityEngine;

namespace PC.Camera
{
    public class PlayerCamera : MonoBehaviour
    {
        [Header("General Settings")]
        [SerializeField] private float normalFOV = 80f;

        [SerializeField] private float sprintFOV = 100f;
        [SerializeField] private float smoothness = 0.1f;
        private float DynamicFOV => PlayerController.Sprinting ? sprintFOV : normalFOV;

        [BoxGroup("Zoom Settings")]
        [SerializeField] private float defaultFOV = 70f;
        
        [BoxGroup("Zoom Settings")]
        [SerializeField] private float zoomedFOV = 30f;
        
        [BoxGroup("Zoom Settings")]
        [SerializeField] private float FOVTransitionSpeed = 0.1f;
        
        [BoxGroup("Info"), SerializeField] private bool currentlyZoomed = false;

        [Header("Other")]
        public Transform player;

        [Header("Info")]
        public float dynamicFOV;

        private float desiredFOV;

        private UnityEngine.Camera cam;

        void Start()
        {
            // Starts at defaultFOV, the unzoomed target that UpdateFOV eases back to.
            cam = GetComponentInChildren<UnityEngine.Camera>();
            cam.fieldOfView = defaultFOV;
        }

        // Update is called once per frame
        void Update()
        {
            UpdateInput();
            UpdateFOV();
        }

        private void LateUpdate()
        {
            transform.position = player.transform.position;
        }

        private void UpdateInput()
        {
            // Down and up fire only on the press and release frames, so the zoom lasts exactly
            // while button 1 is held.
            if (Input.GetMouseButtonDown(1))
            {
                currentlyZoomed = true;
            }

            if (Input.GetMouseButtonUp(1))
            {
                currentlyZoomed = false;
            }
        }

        private void UpdateFOV()
        {
            desiredFOV = currentlyZoomed ? zoomedFOV : defaultFOV; 
            // Each frame closes FOVTransitionSpeed*deltaTime of the gap; zooming from 70 to 30 at
            // 60 fps moves about 0.07 degrees on the first frame.
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, desiredFOV, FOVTransitionSpeed * Time.deltaTime);
        }
    }
}
