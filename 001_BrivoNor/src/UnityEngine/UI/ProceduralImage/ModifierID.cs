/*
 * Class-level attribute carrying a name, set once in the constructor and exposed read-only through
 * Name.
 */
using System;

namespace UnityEngine.UI.ProceduralImage
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ModifierID : Attribute
    {
        private string name;

        public ModifierID(string name)
        {
            this.name = name;
        }
        public string Name
        {
            get { return name; }
        }
    }
}
