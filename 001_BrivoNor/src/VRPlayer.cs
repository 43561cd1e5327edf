using Autohand;
using UnityEngine;

/// <summary>
/// The VR rig of a level scene; the last one to wake is the instance.
/// </summary>
public class VRPlayer : MonoBehaviour
{
    public static VRPlayer instance;

    public AutoHandPlayer autoHandPlayer;

    private void Awake()
    {
        instance = this;
    }
}
