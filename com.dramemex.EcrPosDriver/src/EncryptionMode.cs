/*
 * Lists four encryption modes as a Java-style enum class: none, DES, triple DES and AES, with
 * ordinals 0 to 3. Each constant keeps a text code, and toString returns that code. Every code
 * equals its constant's name, so ENCRYPTION_3DES prints as ENCRYPTION_3DES even though its field
 * is tripleDes. values and valueOf give array and name lookup, while __Enum and the static
 * properties expose the same constants to .NET code.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace com.dramemex.EcrPosDriver
{
    [Serializable]
    [Signature("Ljava/lang/Enum<Lcom/dramemex/EcrPosDriver/EncryptionMode;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    public sealed class EncryptionMode : java.lang.Enum
    {
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static EncryptionMode none;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static EncryptionMode des;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static EncryptionMode tripleDes;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static EncryptionMode aes;

        /// <summary>
        /// Set once by the private constructor and never changed; toString and getAsciiCode both
        /// read it.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string asciiCode;

        /// <summary>
        /// Backing array for values(), filled only after the four constants exist.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static EncryptionMode[] allModes;

        internal string getAsciiCode()
        {
            return this.asciiCode;
        }

        [LineNumberTable(new byte[] { 159, 156, 106, 103 }), MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/String;)V")]
        private EncryptionMode(string name, int ordinal, string asciiCode) : base(name, ordinal)
        {
            this.asciiCode = asciiCode;
        }

        /// <summary>
        /// Hands out a fresh clone on each call, so writing into the returned array leaves allModes
        /// and later results unchanged.
        /// </summary>
        [LineNumberTable(6), MethodImpl(MethodImplOptions.NoInlining)]
        public static EncryptionMode[] values()
        {
            return (EncryptionMode[])EncryptionMode.allModes.Clone();
        }

        /// <summary>
        /// Matches the constant name, such as ENCRYPTION_AES, not the field name aes;
        /// java.lang.Enum.valueOf throws IllegalArgumentException for a name that matches none.
        /// </summary>
        [LineNumberTable(6), MethodImpl(MethodImplOptions.NoInlining)]
        public static EncryptionMode valueOf(string name)
        {
            return (EncryptionMode)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<EncryptionMode>.Value, name);
        }

        [LineNumberTable(23), MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            return this.getAsciiCode();
        }

        /// <summary>
        /// Order matters here: allModes is built last, so it holds the four instances rather than
        /// nulls.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 149, 117, 117, 117, 245, 60 })]
        static EncryptionMode()
        {
            EncryptionMode.none = new EncryptionMode("ENCRYPTION_NONE", 0, "ENCRYPTION_NONE");
            EncryptionMode.des = new EncryptionMode("ENCRYPTION_DES", 1, "ENCRYPTION_DES");
            EncryptionMode.tripleDes = new EncryptionMode("ENCRYPTION_3DES", 2, "ENCRYPTION_3DES");
            EncryptionMode.aes = new EncryptionMode("ENCRYPTION_AES", 3, "ENCRYPTION_AES");
            EncryptionMode.allModes = new EncryptionMode[] { EncryptionMode.none, EncryptionMode.des, EncryptionMode.tripleDes, EncryptionMode.aes };
        }

        /// <summary>
        /// Same names in the same order as the constants, so (int)__Enum.ENCRYPTION_3DES equals
        /// tripleDes.ordinal(), both 2.
        /// </summary>
        [Serializable, HideFromJava]
        public enum __Enum
        {
            ENCRYPTION_NONE,
            ENCRYPTION_DES,
            ENCRYPTION_3DES,
            ENCRYPTION_AES
        }

        /// <summary>
        /// Each property returns the single instance created in the static constructor, so reads
        /// are reference-equal to values() entries.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EncryptionMode ENCRYPTION_NONE
        {
            [HideFromJava]
            get
            {
                return EncryptionMode.none;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EncryptionMode ENCRYPTION_DES
        {
            [HideFromJava]
            get
            {
                return EncryptionMode.des;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EncryptionMode ENCRYPTION_3DES
        {
            [HideFromJava]
            get
            {
                return EncryptionMode.tripleDes;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EncryptionMode ENCRYPTION_AES
        {
            [HideFromJava]
            get
            {
                return EncryptionMode.aes;
            }
        }
    }
}
