using System;

namespace Robomodo.Util
{
    /// <summary>
    /// Marks a class whose public properties Serializable writes and reads.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class JSONSerializableAttribute : Attribute
    {
    }
}
