/*
 * Serializable sample holding a velocity together with its time.
 */
using System;
using UnityEngine;

namespace Autohand
{
    [Serializable]
    public struct VelocityTimePair
    {
        public float time;
        public Vector3 velocity;
    }
}
