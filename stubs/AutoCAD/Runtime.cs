// Stand-in for AutoCAD's API (Autodesk.AutoCAD.Runtime): AutoCAD is a host program, not rebuilt here.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>Marks a method as a command; only AutoCAD itself reads it.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { }
    }
}
