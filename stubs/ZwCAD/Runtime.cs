// Stand-in for ZWCAD: a plain replacement of the host's ZwSoft.ZwCAD.Runtime types, not the product.
using System;

namespace ZwSoft.ZwCAD.Runtime
{
    /// <summary>
    /// Only a few codes here, numbered in order; ZWCAD's ErrorStatus has many more, mostly with
    /// other numeric values.
    /// </summary>
    public enum ErrorStatus
    {
        OK,
        Cancel,
        NullObjectPointer,
        InvalidOwnerObject,
        InvalidInput,
        UnknownHandle,
        RegAppIdNotFound,
        WasOpenForWrite
    }

    public class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus) : base(errorStatus.ToString())
        {
            ErrorStatus = errorStatus;
        }
        public ErrorStatus ErrorStatus { get; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
            GlobalName = globalName;
        }
        public string GlobalName { get; }
    }

    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    public class RXClass
    {
        internal RXClass(Type type)
        {
            Name = "AcDb" + type.Name;
        }
        public string Name { get; }
    }
}
