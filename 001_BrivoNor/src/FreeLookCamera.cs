/*
    Control the camera using the mouse and keys.
 */

using UnityEngine;

/// <summary>
/// Flies this transform on the movement axes and turns it with the mouse. Yaw goes on this
/// transform and pitch only on cameraTransform, so the self-space translation stays level whatever
/// the view pitch.
/// </summary>
public class FreeLookCamera : MonoBehaviour
{
    [SerializeField] private Transform cameraTransform;

    [SerializeField] private float speed = 20f;
    [SerializeField] private float sensitivity = 1f;
    private float xAngle;
    private float yAngle;

    private void Start()
    {
        if (!Application.isEditor)
        {
            // The cursor is locked and hidden only in builds, leaving it free in the editor.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
    }

    private void Update()
    {
        // GET INPUT
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");
        float y = Input.GetAxis("Height");
        float mouseX = Input.GetAxis("Mouse X");
        float mouseY = Input.GetAxis("Mouse Y");

        // UPDATE SPEED
        if (Input.mouseScrollDelta.y != 0)
        {
            // Each scroll step changes speed by 0.2 whatever its size, and the clamp keeps speed
            // from 0 to 10, so the default of 20 drops to 10 on the first frame.
            speed += Mathf.Sign(Input.mouseScrollDelta.y) * 0.2f; 
        }
        speed = Mathf.Clamp(speed, 0f, 10f);

        // UPDATE XANGLE, YANGLE
        xAngle += -mouseY * sensitivity;
        yAngle += mouseX * sensitivity;

        // CLAMP XANGLE, YANGLE
        xAngle = Mathf.Clamp(xAngle, -86, 86);

        // APPLY ROTATION
        transform.rotation = Quaternion.Euler(new Vector3(0, yAngle, 0));

        // APPLY TRANSLATION
        transform.Translate(new Vector3(x, y, z) * speed * Time.deltaTime, Space.Self);

        // APPLY CAMERA ROTATION
        cameraTransform.localRotation = Quaternion.Euler(new Vector3(xAngle, 0f, 0f));
    }
}
