using System;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// Marks a method that the generated remoting and proxy code leaves out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class CustomGenerationExcludeMethodAttribute : Attribute
    {
    }
}
