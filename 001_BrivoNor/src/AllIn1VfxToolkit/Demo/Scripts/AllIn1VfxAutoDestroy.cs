/*
 * Destroys the attached game object a configurable number of seconds after it starts.
 */
using UnityEngine;

namespace AllIn1VfxToolkit.Demo.Scripts
{
    public class AllIn1VfxAutoDestroy : MonoBehaviour
    {
        [SerializeField] private float destroyTime = 1;

        private void Start()
        {
            // Scheduled once at Start, so later changes to destroyTime have no effect.
            Destroy(gameObject,destroyTime);
        }
    }
}
