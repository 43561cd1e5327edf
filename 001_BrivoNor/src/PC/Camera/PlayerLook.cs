/*
 * First-person mouse look: each frame it adds mouse movement to a yaw and a clamped pitch. The
 * camera gets both angles and the orientation transform gets the yaw alone. A lazily found static
 * instance lets other code reach it, and SetRotation changes the stored angles for the next frame.
 * Outside the editor it locks and hides the cursor at start, frees it on Escape and relocks it
 * while the left button is held.
 */
using UnityEngine;

namespace PC.Camera
{
    public class PlayerLook : MonoBehaviour
    {
        private static PlayerLook _instance = null;
        [Header("References")]
        [SerializeField] private Transform camera;
        [SerializeField] private Transform orientation;

        [Header("Settings")]
        [SerializeField] private float horizontalMouseSensitivity = 2f;
        [SerializeField] private float verticalMouseSensitivity = 2f;

        [SerializeField] private float multiplier = 1f;

        private float mouseX;
        private float mouseY;
        private float xRotation;
        private float yRotation;

        private Vector2 mousePosition;
        private Vector2 mouseDelta;
        private float smoothMouseDeltaMagnitude;

        public static PlayerLook Instance 
        {
            get 
            {
                if (_instance) return _instance;
                // The result is cached; the true argument also searches inactive objects, and a
                // missing or destroyed instance triggers a fresh search on the next access.
                return _instance = FindObjectOfType<PlayerLook>(true); 
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            // DeltaAngle maps the euler pitch to -180..180, so 350 becomes -10 and the 85-degree
            // clamp does not snap a slight upward tilt to straight down.
            xRotation = Mathf.DeltaAngle(0f, transform.localRotation.eulerAngles.x);
            yRotation = transform.localRotation.eulerAngles.y;

            if (!Application.isEditor)
            {
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;
            }
        }

        // Update is called once per frame
        void Update()
        {
            HandleInput();
            UpdateRotation();

            // In the editor the cursor is never locked or freed here.
            if (Application.isEditor) return;

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
            }

            if (Input.GetMouseButton(0))
            {
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;
            }
        }

        private void HandleInput()
        {
            mouseDelta = Input.mousePosition.ToV2XY() - mousePosition;
            smoothMouseDeltaMagnitude = Mathf.Lerp(smoothMouseDeltaMagnitude, mouseDelta.magnitude, Time.deltaTime * 20f);

            mouseX = Input.GetAxis("Mouse X");
            mouseY = Input.GetAxis("Mouse Y");

            yRotation += mouseX * horizontalMouseSensitivity * multiplier;
            // Subtracted because positive Mouse Y means moving up, while a negative x rotation
            // tilts a Unity camera up; Mouse Y 1 at sensitivity 2 lowers xRotation by 2.
            xRotation -= mouseY * verticalMouseSensitivity * multiplier;
            xRotation = Mathf.Clamp(xRotation, -85f, 85f);

            mousePosition = Input.mousePosition;
        }

        public void SetRotation(Quaternion rot)
        {
            // Takes effect on the next UpdateRotation. Any roll in the rotation is dropped. The pitch
            // is read as -180 to 180, so an upward look (euler 270 to 360) stays upward.
            xRotation = Mathf.DeltaAngle(0f, rot.eulerAngles.x);
            yRotation = rot.eulerAngles.y;
        }

        private void UpdateRotation()
        {
            camera.transform.rotation = Quaternion.Euler(xRotation, yRotation, 0);
            // The orientation only yaws, so it stays level while the camera pitches.
            orientation.transform.rotation = Quaternion.Euler(0, yRotation, 0);
        }
    }
}
