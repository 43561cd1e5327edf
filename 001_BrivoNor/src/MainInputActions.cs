/*
 * Builds an InputActionAsset at runtime with three action maps, XRLeftController (Menu, X, Y),
 * XRRightController (Trigger) and XRControllers (Joystick), and keeps each created InputAction in
 * a readonly field. The per-map structs are thin views that hold only a reference back to the
 * wrapper and read those fields. Every struct returned for the same map therefore yields the same
 * InputAction objects. Enable and Disable act on the whole asset, switching all three maps at
 * once.
 */
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The Input System's wrapper of the project's actions: one property per action map, one per action.
/// </summary>
public class MainInputActions
{
    public InputActionAsset asset { get; }

    /// <summary>
    /// Assigned only in the constructor; the nested structs read these private fields directly,
    /// which C# allows from nested types.
    /// </summary>
    private readonly InputAction m_XRLeftController_Menu;
    private readonly InputAction m_XRLeftController_X;
    private readonly InputAction m_XRLeftController_Y;
    private readonly InputAction m_XRRightController_Trigger;
    private readonly InputAction m_XRControllers_Joystick;

    public MainInputActions()
    {
        // The constructor adds maps and actions but no bindings.
        asset = ScriptableObject.CreateInstance<InputActionAsset>();

        var leftController = asset.AddActionMap("XRLeftController");
        m_XRLeftController_Menu = leftController.AddAction("Menu");
        m_XRLeftController_X = leftController.AddAction("X");
        m_XRLeftController_Y = leftController.AddAction("Y");

        var rightController = asset.AddActionMap("XRRightController");
        m_XRRightController_Trigger = rightController.AddAction("Trigger");

        var controllers = asset.AddActionMap("XRControllers");
        m_XRControllers_Joystick = controllers.AddAction("Joystick");
    }

    public void Enable() => asset.Enable();

    public void Disable() => asset.Disable();

    /// <summary>
    /// Each read builds a new struct around this instance; it copies one reference and carries no
    /// state of its own.
    /// </summary>
    public XRLeftControllerActions XRLeftController => new XRLeftControllerActions(this);
    public XRRightControllerActions XRRightController => new XRRightControllerActions(this);
    public XRControllersActions XRControllers => new XRControllersActions(this);

    public struct XRLeftControllerActions
    {
        private readonly MainInputActions m_Wrapper;

        public XRLeftControllerActions(MainInputActions wrapper) { m_Wrapper = wrapper; }

        public InputAction Menu => m_Wrapper.m_XRLeftController_Menu;
        public InputAction X => m_Wrapper.m_XRLeftController_X;
        public InputAction Y => m_Wrapper.m_XRLeftController_Y;
    }

    public struct XRRightControllerActions
    {
        private readonly MainInputActions m_Wrapper;

        public XRRightControllerActions(MainInputActions wrapper) { m_Wrapper = wrapper; }

        public InputAction Trigger => m_Wrapper.m_XRRightController_Trigger;
    }

    public struct XRControllersActions
    {
        private readonly MainInputActions m_Wrapper;

        public XRControllersActions(MainInputActions wrapper) { m_Wrapper = wrapper; }

        /// <summary>The thumbstick, read as a Vector2.</summary>
        public InputAction Joystick => m_Wrapper.m_XRControllers_Joystick;
    }
}
