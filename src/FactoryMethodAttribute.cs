/*
 * Defines a data-free marker attribute that can be applied only to methods.
 */
using System;

namespace Agilent.Velmevio.Apps.Remote
{
    [AttributeUsage(AttributeTargets.Method)]
    public class FactoryMethodAttribute : Attribute
    {
        public FactoryMethodAttribute()
            : base()
        { }
    }
}
