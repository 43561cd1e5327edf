/*
 * Marker attribute with no data, allowed only on classes and not inherited by subclasses.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class LevelArgumentAttribute : Attribute
{
    
}
