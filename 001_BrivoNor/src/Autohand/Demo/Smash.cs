using UnityEngine;

namespace Autohand.Demo {
    /// <summary>Links a grabbable to a 'Smasher' which can 'smash' objects</summary>
    public delegate void SmashEvent(Smasher smasher, Smash smashable);
}
