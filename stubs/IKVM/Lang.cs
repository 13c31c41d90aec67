// Stand-in for the Java class library's java.lang as IKVM presents it: only what the
// payment-terminal driver calls, done on the .NET base library.
using System;
using global::System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;

namespace java.lang
{
    public class Object
    {
        public virtual string toString()
        {
            return getClass().getName() + "@" + hashCode().ToString("x");
        }

        public virtual bool equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public virtual int hashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public Class getClass()
        {
            return Class.forType(GetType());
        }

        public override string ToString()
        {
            return toString();
        }

        public override bool Equals(object obj)
        {
            return equals(obj);
        }

        public override int GetHashCode()
        {
            return hashCode();
        }
    }

    public interface Runnable
    {
        void run();
    }

    public sealed class Class : Object
    {
        private static readonly global::System.Collections.Concurrent.ConcurrentDictionary<Type, Class> Classes = new global::System.Collections.Concurrent.ConcurrentDictionary<Type, Class>();

        private Class(Type type)
        {
            Type = type;
        }

        public Type Type { get; }

        public static Class forType(Type type)
        {
            return Classes.GetOrAdd(type, t => new Class(t));
        }

        /// <summary>Java binary name: nested types joined with '$'.</summary>
        public string getName()
        {
            return Type.FullName.Replace('+', '$');
        }

        public override string toString()
        {
            return (Type.IsInterface ? "interface " : "class ") + getName();
        }
    }

    /// <summary>Base of Java enums: the constants are the public static properties of the subclass.</summary>
    [Serializable]
    public abstract class Enum : Object
    {
        private readonly string _name;
        private readonly int _ordinal;

        protected Enum(string name, int ordinal)
        {
            _name = name;
            _ordinal = ordinal;
        }

        public string name()
        {
            return _name;
        }

        public int ordinal()
        {
            return _ordinal;
        }

        public override string toString()
        {
            return _name;
        }

        public int compareTo(object obj)
        {
            return _ordinal - ((Enum)obj)._ordinal;
        }

        public static Enum valueOf(Class enumType, string name)
        {
            if (name == null)
                throw new NullPointerException("Name is null");
            var constants = enumType.Type.GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => enumType.Type.IsAssignableFrom(p.PropertyType))
                .Select(p => (Enum)p.GetValue(null))
                .Concat(enumType.Type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                .Where(f => enumType.Type.IsAssignableFrom(f.FieldType))
                .Select(f => (Enum)f.GetValue(null)));
            var constant = constants.FirstOrDefault(c => c != null && c._name == name);
            if (constant == null)
                throw new IllegalArgumentException("No enum constant " + enumType.getName() + "." + name);
            return constant;
        }
    }

    [Serializable]
    public class Throwable : global::System.Exception
    {
        private readonly string _message;

        public Throwable()
            : this(null, null)
        {
        }

        public Throwable(string message)
            : this(message, null)
        {
        }

        public Throwable(global::System.Exception cause)
            : this(cause == null ? null : ToJavaString(cause), cause)
        {
        }

        public Throwable(string message, global::System.Exception cause)
            : base(message, cause)
        {
            _message = message;
        }

        protected Throwable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _message = base.Message;
        }

        public virtual string getMessage()
        {
            return _message;
        }

        public void printStackTrace()
        {
            // Prints the .NET StackTrace text after toString(), which is empty if the exception
            // was never thrown, and never adds the cause chain, unlike Java, which prints "at"
            // frames and each "Caused by" cause.
            System.err.println(ToString());
        }

        public virtual string toString()
        {
            var name = GetType().FullName.Replace('+', '$');
            // Reads _message directly, so a subclass that overrides getMessage() does not change
            // this text, unlike Java, whose toString goes through getLocalizedMessage() and so
            // getMessage().
            return _message == null ? name : name + ": " + _message;
        }

        public override string ToString()
        {
            return toString() + Environment.NewLine + StackTrace;
        }

        private static string ToJavaString(global::System.Exception x)
        {
            return x is Throwable t ? t.toString() : x.GetType().FullName + ": " + x.Message;
        }

        public static string instancehelper_getMessage(global::System.Exception x)
        {
            return x is Throwable t ? t.getMessage() : x.Message;
        }

        public static void instancehelper_printStackTrace(global::System.Exception x)
        {
            System.err.println(x is Throwable t ? t.ToString() : x.ToString());
        }
    }

    [Serializable]
    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(global::System.Exception cause) : base(cause) { }
        public Exception(string message, global::System.Exception cause) : base(message, cause) { }
        protected Exception(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class Error : Throwable
    {
        public Error() { }
        public Error(string message) : base(message) { }
        public Error(string message, global::System.Exception cause) : base(message, cause) { }
        protected Error(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class NoSuchFieldError : Error
    {
        public NoSuchFieldError() { }
        public NoSuchFieldError(string message) : base(message) { }
        protected NoSuchFieldError(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        public RuntimeException(global::System.Exception cause) : base(cause) { }
        public RuntimeException(string message, global::System.Exception cause) : base(message, cause) { }
        protected RuntimeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
        public IllegalArgumentException(global::System.Exception cause) : base(cause) { }
        public IllegalArgumentException(string message, global::System.Exception cause) : base(message, cause) { }
        protected IllegalArgumentException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class NumberFormatException : IllegalArgumentException
    {
        public NumberFormatException(string message) : base(message) { }
        protected NumberFormatException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
        protected IllegalStateException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class NullPointerException : RuntimeException
    {
        public NullPointerException() { }
        public NullPointerException(string message) : base(message) { }
        public NullPointerException(string message, global::System.Exception cause) : base(message, cause) { }
        protected NullPointerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class ClassCastException : RuntimeException
    {
        public ClassCastException(string message, global::System.Exception cause) : base(message, cause) { }
        protected ClassCastException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class ArrayIndexOutOfBoundsException : RuntimeException
    {
        public ArrayIndexOutOfBoundsException() { }
        public ArrayIndexOutOfBoundsException(string message, global::System.Exception cause) : base(message, cause) { }
        protected ArrayIndexOutOfBoundsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class InterruptedException : Exception
    {
        public InterruptedException() { }
        public InterruptedException(string message) : base(message) { }
        public InterruptedException(string message, global::System.Exception cause) : base(message, cause) { }
        protected InterruptedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public abstract class Number : Object
    {
        public abstract int intValue();

        public abstract long longValue();
    }

    public sealed class Integer : Number
    {

        private readonly int _value;

        public Integer(int value)
        {
            _value = value;
        }

        public static Integer valueOf(int value)
        {
            // Returns a new instance each time, unlike Java, which returns cached instances for
            // -128 to 127, so reference comparisons of boxed values can differ.
            return new Integer(value);
        }

        public static Integer valueOf(string text)
        {
            return new Integer(parseInt(text));
        }

        /// <summary>Java's parseInt: an optional sign and digits of the radix, nothing else.</summary>
        public static int parseInt(string text, int radix = 10)
        {
            if (text == null || text.Length == 0)
                throw new NumberFormatException("For input string: \"" + text + "\"");
            var negative = text[0] == '-';
            var start = text[0] == '-' || text[0] == '+' ? 1 : 0;
            if (start == text.Length)
                throw new NumberFormatException("For input string: \"" + text + "\"");
            long result = 0;
            for (var i = start; i < text.Length; i++)
            {
                // The stub's Character.digit accepts only ASCII digits and letters, unlike Java,
                // which also parses other Unicode digits. A radix outside 2 to 36 is not rejected
                // here, unlike Java, which throws NumberFormatException.
                var digit = Character.digit(text[i], radix);
                result = result * radix + digit;
                if (digit < 0 || result > (negative ? -(long)int.MinValue : int.MaxValue))
                    throw new NumberFormatException("For input string: \"" + text + "\"");
            }
            return (int)(negative ? -result : result);
        }

        public static string toString(int value)
        {
            return value.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        }

        public override int intValue()
        {
            return _value;
        }

        public override long longValue()
        {
            return _value;
        }

        public override string toString()
        {
            return toString(_value);
        }

        public override bool equals(object obj)
        {
            return obj is Integer other && other._value == _value;
        }

        public override int hashCode()
        {
            return _value;
        }

        public int compareTo(object obj)
        {
            return _value.CompareTo(((Integer)obj)._value);
        }

        public static implicit operator int(Integer value)
        {
            return value._value;
        }
    }

    /// <summary>Java's signed byte; the driver passes .NET bytes, taken as their bit pattern.</summary>
    public sealed class Byte : Number
    {
        private readonly sbyte _value;

        public Byte(sbyte value)
        {
            _value = value;
        }

        public static Byte valueOf(byte value)
        {
            // Allocates on every call, unlike Java, which returns cached Byte instances for every
            // value.
            return new Byte(unchecked((sbyte)value));
        }

        public static Byte valueOf(sbyte value)
        {
            return new Byte(value);
        }

        public override int intValue()
        {
            return _value;
        }

        public override long longValue()
        {
            return _value;
        }

        public override string toString()
        {
            return _value.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        }

        public override bool equals(object obj)
        {
            return obj is Byte other && other._value == _value;
        }

        public override int hashCode()
        {
            return _value;
        }
    }

    public sealed class Boolean : Object
    {
        public static readonly Boolean TRUE = new Boolean(true);
        public static readonly Boolean FALSE = new Boolean(false);

        private readonly bool _value;

        public Boolean(bool value)
        {
            _value = value;
        }

        public static Boolean valueOf(bool value)
        {
            return value ? TRUE : FALSE;
        }

        public bool booleanValue()
        {
            return _value;
        }

        public override string toString()
        {
            return _value ? "true" : "false";
        }

        public override bool equals(object obj)
        {
            return obj is Boolean other && other._value == _value;
        }

        public override int hashCode()
        {
            return _value ? 1231 : 1237;
        }
    }

    public static class Character
    {
        /// <summary>Value of the digit in the radix, -1 when it is none.</summary>
        public static int digit(char ch, int radix)
        {
            int value;
            if (ch >= '0' && ch <= '9')
                value = ch - '0';
            else if (ch >= 'a' && ch <= 'z')
                value = ch - 'a' + 10;
            else if (ch >= 'A' && ch <= 'Z')
                value = ch - 'A' + 10;
            else
                return -1;
            return value < radix ? value : -1;
        }

        public static bool isDigit(char ch)
        {
            return char.IsDigit(ch);
        }

        public static bool isLetter(char ch)
        {
            return char.IsLetter(ch);
        }

        public static bool isLetterOrDigit(char ch)
        {
            return char.IsLetterOrDigit(ch);
        }
    }

    public sealed class StringBuilder : Object
    {
        private readonly global::System.Text.StringBuilder _builder;

        public StringBuilder()
        {
            _builder = new global::System.Text.StringBuilder();
        }

        public StringBuilder(int capacity)
        {
            _builder = new global::System.Text.StringBuilder(capacity);
        }

        public StringBuilder(string text)
        {
            _builder = new global::System.Text.StringBuilder(text);
        }

        public StringBuilder append(string text)
        {
            _builder.Append(text ?? "null");
            return this;
        }

        public StringBuilder append(object obj)
        {
            _builder.Append(String.valueOf(obj));
            return this;
        }

        public StringBuilder append(char ch)
        {
            _builder.Append(ch);
            return this;
        }

        public StringBuilder append(int value)
        {
            _builder.Append(value);
            return this;
        }

        public StringBuilder append(long value)
        {
            _builder.Append(value);
            return this;
        }

        public StringBuilder append(bool value)
        {
            _builder.Append(value ? "true" : "false");
            return this;
        }

        public StringBuilder append(char[] chars)
        {
            _builder.Append(chars);
            return this;
        }

        public int length()
        {
            return _builder.Length;
        }

        public override string toString()
        {
            return _builder.ToString();
        }
    }

    /// <summary>java.lang.String's members as IKVM calls them on a .NET string.</summary>
    public static class String
    {
        public static string valueOf(object obj)
        {
            switch (obj)
            {
                case null:
                    return "null";
                case bool b:
                    return b ? "true" : "false";
                case Throwable t:
                    return t.toString();
                case IFormattable f:
                    // Doubles and other formattable .NET values get .NET invariant formatting, so
                    // 1.0 gives "1" here, unlike Java's "1.0".
                    return f.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);
                default:
                    return obj.ToString();
            }
        }

        public static string valueOf(int value)
        {
            return Integer.toString(value);
        }

        public static string valueOf(char ch)
        {
            return ch.ToString();
        }

        public static string valueOf(char[] chars)
        {
            return new string(chars);
        }

        public static string newhelper(string original)
        {
            return new string(original.ToCharArray());
        }

        public static string newhelper(byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }

        public static string newhelper(byte[] bytes, java.nio.charset.Charset charset)
        {
            return charset.Encoding.GetString(bytes);
        }

        public static string newhelper(byte[] bytes, int offset, int length)
        {
            return Encoding.UTF8.GetString(bytes, offset, length);
        }

        public static string newhelper(char[] chars)
        {
            return new string(chars);
        }

        public static int instancehelper_length(string text)
        {
            return text.Length;
        }

        public static bool instancehelper_isEmpty(string text)
        {
            return text.Length == 0;
        }

        public static bool instancehelper_equals(string text, object obj)
        {
            if (text == null)
                throw new NullPointerException();
            return obj is string other && string.Equals(text, other, StringComparison.Ordinal);
        }

        public static char instancehelper_charAt(string text, int index)
        {
            if (index < 0 || index >= text.Length)
                throw new StringIndexOutOfBoundsException(index);
            return text[index];
        }

        public static string instancehelper_substring(string text, int begin)
        {
            return instancehelper_substring(text, begin, text.Length);
        }

        public static string instancehelper_substring(string text, int begin, int end)
        {
            if (begin < 0 || end > text.Length || begin > end)
                throw new StringIndexOutOfBoundsException(begin < 0 ? begin : end > text.Length ? end : end - begin);
            return text.Substring(begin, end - begin);
        }

        /// <summary>Java's split: a regular expression, trailing empty strings dropped.</summary>
        public static string[] instancehelper_split(string text, string regex)
        {
            // Uses the .NET regex dialect. Text matched by capturing groups is added to the result
            // array, unlike Java's split, which never returns the captured text.
            var parts = text.Length == 0 ? new[] { "" } : global::System.Text.RegularExpressions.Regex.Split(text, regex);
            if (parts.Length > 1 && parts[0].Length == 0 && text.Length > 0 && global::System.Text.RegularExpressions.Regex.Match(text, regex) is var m && m.Success && m.Index == 0 && m.Length == 0)
                parts = parts.Skip(1).ToArray();
            var count = parts.Length;
            while (count > 0 && parts[count - 1].Length == 0)
                count--;
            return text.Length == 0 ? parts : parts.Take(count).ToArray();
        }

        public static string instancehelper_trim(string text)
        {
            var start = 0;
            var end = text.Length;
            while (start < end && text[start] <= ' ')
                start++;
            while (end > start && text[end - 1] <= ' ')
                end--;
            return text.Substring(start, end - start);
        }

        public static string instancehelper_toUpperCase(string text)
        {
            // Uses invariant, one-character-for-one mapping, so "ß" stays "ß", unlike Java's
            // default-locale toUpperCase, which gives "SS".
            return text.ToUpperInvariant();
        }

        public static byte[] instancehelper_getBytes(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }

        public static byte[] instancehelper_getBytes(string text, java.nio.charset.Charset charset)
        {
            return charset.Encoding.GetBytes(text);
        }

        public static string format(string format, params object[] args)
        {
            return Formatter.Format(format, args);
        }
    }

    [Serializable]
    public class StringIndexOutOfBoundsException : RuntimeException
    {
        public StringIndexOutOfBoundsException(int index) : base("String index out of range: " + index) { }
        protected StringIndexOutOfBoundsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>The part of java.util.Formatter the driver uses: %[-][0][width](d|x|X|s|c|%|n).</summary>
    internal static class Formatter
    {
        /// <summary>
        /// A specifier this pattern does not match, such as a precision or %f, is left in the
        /// output as written, unlike Java, which formats it or throws. A '0' flag on %s and a '-'
        /// flag without a width are also accepted silently here, where Java throws.
        /// </summary>
        private static readonly global::System.Text.RegularExpressions.Regex Spec = new global::System.Text.RegularExpressions.Regex(@"%([-0]*)(\d+)?([dxXscbn%])");

        public static string Format(string format, object[] args)
        {
            var next = 0;
            return Spec.Replace(format, m =>
            {
                var flags = m.Groups[1].Value;
                var width = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0;
                var conversion = m.Groups[3].Value[0];
                if (conversion == '%')
                    return "%";
                if (conversion == 'n')
                    return Environment.NewLine;
                if (next >= args.Length)
                    throw new IllegalArgumentException("Format specifier '" + m.Value + "'");
                var arg = args[next++];
                string text;
                switch (conversion)
                {
                    case 'd':
                        text = Integral(arg, m.Value).ToString(global::System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case 'x':
                    case 'X':
                        text = Hex(arg, m.Value);
                        if (conversion == 'X')
                            text = text.ToUpperInvariant();
                        break;
                    case 'c':
                        text = arg is char ch ? ch.ToString() : ((char)Integral(arg, m.Value)).ToString();
                        break;
                    case 'b':
                        text = arg == null ? "false" : arg is bool b ? (b ? "true" : "false") : arg is Boolean jb ? jb.toString() : "true";
                        break;
                    default:
                        text = String.valueOf(arg);
                        break;
                }
                if (text.Length >= width)
                    return text;
                if (flags.Contains("-"))
                    return text.PadRight(width);
                if (flags.Contains("0") && conversion != 's')
                    return text.StartsWith("-") ? "-" + text.Substring(1).PadLeft(width - 1, '0') : text.PadLeft(width, '0');
                return text.PadLeft(width);
            });
        }

        private static long Integral(object arg, string spec)
        {
            switch (arg)
            {
                case Number n:
                    return n.longValue();
                case sbyte _:
                case short _:
                case int _:
                case long _:
                case byte _:
                case ushort _:
                case uint _:
                    return Convert.ToInt64(arg);
                default:
                    // A null argument to %d, %x or %c throws here, unlike Java, which prints
                    // "null" for it.
                    throw new IllegalArgumentException(spec + " != " + (arg == null ? "null" : arg.GetType().FullName));
            }
        }

        /// <summary>Negative values print as their two's complement in the argument's own width.</summary>
        private static string Hex(object arg, string spec)
        {
            var value = Integral(arg, spec);
            if (value >= 0)
                return value.ToString("x");
            switch (arg)
            {
                case Byte _:
                case sbyte _:
                    return ((byte)value).ToString("x");
                case short _:
                    return ((ushort)value).ToString("x");
                case Integer _:
                case int _:
                    return ((uint)value).ToString("x");
                default:
                    return value.ToString("x");
            }
        }
    }

    public static class System
    {
        public static readonly java.io.PrintStream @out = new java.io.PrintStream(Console.Out);
        public static readonly java.io.PrintStream err = new java.io.PrintStream(Console.Error);

        private static readonly global::System.Diagnostics.Stopwatch Clock = global::System.Diagnostics.Stopwatch.StartNew();

        public static long nanoTime()
        {
            return (long)(Clock.ElapsedTicks * (1e9 / global::System.Diagnostics.Stopwatch.Frequency));
        }

        public static long currentTimeMillis()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }

    /// <summary>A Java thread on a .NET thread; interrupt wakes a sleep or join with InterruptedException.</summary>
    public class Thread : Object, Runnable
    {
        private readonly Runnable _target;
        private readonly global::System.Threading.Thread _thread;

        public Thread()
            : this(null)
        {
        }

        public Thread(Runnable target, string name)
            : this(target)
        {
            _thread.Name = name;
        }

        public Thread(Runnable target)
        {
            _target = target;
            // The thread is a background thread, unlike a Java thread started from a normal
            // thread, so the process can exit while it runs. Any exception from run() other than
            // an interrupt is unhandled and ends the process, unlike Java, where only that thread
            // dies.
            _thread = new global::System.Threading.Thread(() =>
            {
                try
                {
                    run();
                }
                catch (global::System.Threading.ThreadInterruptedException)
                {
                }
            })
            { IsBackground = true };
        }

        public virtual void run()
        {
            _target?.run();
        }

        public void start()
        {
            _thread.Start();
        }

        public void interrupt()
        {
            _thread.Interrupt();
        }

        public void join()
        {
            try
            {
                _thread.Join();
            }
            catch (global::System.Threading.ThreadInterruptedException x)
            {
                throw new InterruptedException(x.Message, x);
            }
        }

        public void join(long millis)
        {
            try
            {
                // join(0) returns at once here, unlike Java, where join(0) waits until the thread
                // ends.
                _thread.Join(TimeSpan.FromMilliseconds(millis));
            }
            catch (global::System.Threading.ThreadInterruptedException x)
            {
                throw new InterruptedException(x.Message, x);
            }
        }

        public static void sleep(long millis)
        {
            try
            {
                // sleep(-1) blocks forever here, because -1 ms is .NET's infinite timeout, unlike
                // Java, which throws IllegalArgumentException for a negative time.
                global::System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(millis));
            }
            catch (global::System.Threading.ThreadInterruptedException x)
            {
                throw new InterruptedException(x.Message, x);
            }
        }
    }
}
