// Stand-in for the IKVM runtime (IKVM.Attributes, IKVM.Runtime, ikvm.runtime, ikvm.internal):
// only what the payment-terminal driver calls, done on the .NET base library.
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace IKVM.Attributes
{
    [Flags]
    public enum Modifiers : ushort
    {
        Public = 0x0001,
        Private = 0x0002,
        Protected = 0x0004,
        Static = 0x0008,
        Final = 0x0010,
        Super = 0x0020,
        Synchronized = 0x0020,
        Volatile = 0x0040,
        Bridge = 0x0040,
        Transient = 0x0080,
        VarArgs = 0x0080,
        Native = 0x0100,
        Interface = 0x0200,
        Abstract = 0x0400,
        Strictfp = 0x0800,
        Synthetic = 0x1000,
        Annotation = 0x2000,
        Enum = 0x4000
    }

    [Flags]
    public enum HideFromJavaFlags
    {
        All = -1,
        Code = 1,
        Reflection = 2,
        StackWalk = 4,
        StackTrace = 8
    }

    /// <summary>Java modifiers of a member, kept for Java reflection.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ModifiersAttribute : Attribute
    {
        public ModifiersAttribute(Modifiers modifiers)
        {
            Modifiers = modifiers;
        }

        public Modifiers Modifiers { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class HideFromJavaAttribute : Attribute
    {
        public HideFromJavaAttribute()
            : this(HideFromJavaFlags.All)
        {
        }

        public HideFromJavaAttribute(HideFromJavaFlags flags)
        {
            Flags = flags;
        }

        public HideFromJavaFlags Flags { get; }
    }

    /// <summary>Java source line numbers of a method.</summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class LineNumberTableAttribute : Attribute
    {
        /// <summary>
        /// Both constructors drop their argument in this stub, unlike IKVM, which keeps the table
        /// or the single line so that Java stack traces can show line numbers.
        /// </summary>
        public LineNumberTableAttribute(byte[] table)
        {
        }

        public LineNumberTableAttribute(ushort line)
        {
        }
    }

    /// <summary>Java generic signature of a member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SignatureAttribute : Attribute
    {
        public SignatureAttribute(string signature)
        {
            Signature = signature;
        }

        public string Signature { get; }
    }

    /// <summary>Checked exceptions a Java method declares.</summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class ThrowsAttribute : Attribute
    {
        public ThrowsAttribute(string[] classes)
        {
            Classes = classes;
        }

        public string[] Classes { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class NameSigAttribute : Attribute
    {
        public NameSigAttribute(string name, string sig)
        {
            Name = name;
            Sig = sig;
        }

        public string Name { get; }

        public string Sig { get; }
    }

    /// <summary>Java interfaces a type implements.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct)]
    public sealed class ImplementsAttribute : Attribute
    {
        public ImplementsAttribute(string[] interfaces)
        {
            Interfaces = interfaces;
        }

        public string[] Interfaces { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Delegate)]
    public sealed class InnerClassAttribute : Attribute
    {
        /// <summary>
        /// The inner class name is dropped in this stub and only the modifiers are kept, unlike
        /// IKVM, which keeps the name for Java reflection.
        /// </summary>
        public InnerClassAttribute(string innerClassName, Modifiers modifiers)
        {
            Modifiers = modifiers;
        }

        public Modifiers Modifiers { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EnclosingMethodAttribute : Attribute
    {
        /// <summary>
        /// All three names are dropped in this stub, unlike IKVM, which keeps them so that Java
        /// reflection can report the enclosing method.
        /// </summary>
        public EnclosingMethodAttribute(string className, string methodName, string methodSig)
        {
        }
    }
}

namespace IKVM.Runtime
{
    public static class ByteCodeHelper
    {
        public enum MapFlags
        {
            None = 0,
            NoRemapping = 1,
            Unused = 2
        }

        /// <summary>System.arraycopy of a primitive array.</summary>
        public static void arraycopy_primitive_1(Array src, int srcPos, Array dest, int destPos, int length)
        {
            if (src == null || dest == null)
                throw new java.lang.NullPointerException();
            if (srcPos < 0 || destPos < 0 || length < 0 || srcPos + length > src.Length || destPos + length > dest.Length)
                throw new java.lang.ArrayIndexOutOfBoundsException();
            Array.Copy(src, srcPos, dest, destPos, length);
        }

        /// <summary>The exception as the Java type T after mapping, or null when it is not one.</summary>
        public static T MapException<T>(Exception x, MapFlags mode) where T : Exception
        {
            // The mode is ignored in this stub, so every call maps the exception before the type
            // test, unlike IKVM, whose mapping takes the flags into account.
            return ikvm.runtime.Util.mapException(x) as T;
        }
    }
}

namespace ikvm.runtime
{
    public static class Util
    {
        /// <summary>Maps a .NET exception to the Java exception a Java caller would see.</summary>
        public static Exception mapException(Exception x)
        {
            switch (x)
            {
                case java.lang.Throwable _:
                    return x;
                case NullReferenceException _:
                    return new java.lang.NullPointerException(x.Message, x);
                case IndexOutOfRangeException _:
                    return new java.lang.ArrayIndexOutOfBoundsException(x.Message, x);
                case InvalidCastException _:
                    return new java.lang.ClassCastException(x.Message, x);
                case ArgumentException _:
                    return new java.lang.IllegalArgumentException(x.Message, x);
                case System.Threading.ThreadInterruptedException _:
                    return new java.lang.InterruptedException(x.Message, x);
                case System.IO.IOException _:
                case System.Net.Sockets.SocketException _:
                    return new java.io.IOException(x.Message, x);
                case OutOfMemoryException _:
                case StackOverflowException _:
                    return new java.lang.Error(x.Message, x);
                default:
                    return new java.lang.RuntimeException(x.Message, x);
            }
        }
    }
}

namespace ikvm.@internal
{
    /// <summary>The java.lang.Class of T.</summary>
    public static class ClassLiteral<T>
    {
        public static java.lang.Class Value { get; } = java.lang.Class.forType(typeof(T));
    }

    /// <summary>Identifies the caller of a caller-sensitive method.</summary>
    public abstract class CallerID
    {
    }

    /// <summary>Java serialization of an object's instance fields into .NET serialization data.</summary>
    public static class Serialization
    {
        private static FieldInfo[] Fields(object obj)
        {
            var fields = new System.Collections.Generic.List<FieldInfo>();
            for (var type = obj.GetType(); type != null && type != typeof(java.lang.Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsNotSerialized)
                        fields.Add(field);
                }
            }
            return fields.ToArray();
        }

        public static void writeObject(object obj, SerializationInfo info)
        {
            foreach (var field in Fields(obj))
                info.AddValue(field.DeclaringType.FullName + "." + field.Name, field.GetValue(obj), field.FieldType);
        }

        public static void readObject(object obj, SerializationInfo info)
        {
            foreach (var field in Fields(obj))
                field.SetValue(obj, info.GetValue(field.DeclaringType.FullName + "." + field.Name, field.FieldType));
        }
    }
}
