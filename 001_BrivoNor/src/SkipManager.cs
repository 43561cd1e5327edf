/*
 * A test-only shortcut that loads the next scene when Shift, Q and R, left controller X and Y, or
 * a new three-finger touch is entered.
 */
using UnityEngine;

public class SkipManager : MonoBehaviour
{
    private void Update()
    {
        // Release player builds return here, so none of the inputs are read.
        if (!Application.isEditor && !Debug.isDebugBuild)
        {
            return;
        }

        var condPC = Input.GetKeyDown(KeyCode.R) && Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.Q);
        var condVRController = InputManager.Instance.InputActions.XRLeftController.X.IsPressed() && InputManager.Instance.InputActions.XRLeftController.Y.WasPressedThisFrame();
        var condSpecialController = Input.touchCount == 3 && Input.GetTouch(0).phase == TouchPhase.Began;
        if (condPC || condVRController || condSpecialController)
        {
            StaticLevelSwitching.LoadNextScene(false);
        }

    }
}
