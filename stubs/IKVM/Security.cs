// Stand-in for the Java class library's java.security and javax.crypto as IKVM presents them:
// only what the payment-terminal driver calls (RSA key pairs, RSA/ECB/PKCS1Padding, and DES,
// DESede and AES in CBC/PKCS5Padding), done with System.Security.Cryptography.
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace java.security
{
    public interface Key
    {
        string getAlgorithm();

        string getFormat();

        byte[] getEncoded();
    }

    public interface PublicKey : Key
    {
    }

    public interface PrivateKey : Key
    {
    }

    namespace spec
    {
        public interface AlgorithmParameterSpec
        {
        }
    }

    [Serializable]
    public class GeneralSecurityException : java.lang.Exception
    {
        public GeneralSecurityException() { }
        public GeneralSecurityException(string message) : base(message) { }
        public GeneralSecurityException(string message, System.Exception cause) : base(message, cause) { }
        protected GeneralSecurityException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class InvalidParameterException : java.lang.IllegalArgumentException
    {
        public InvalidParameterException(string message) : base(message) { }
        protected InvalidParameterException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class NoSuchAlgorithmException : GeneralSecurityException
    {
        public NoSuchAlgorithmException(string message) : base(message) { }
        protected NoSuchAlgorithmException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class InvalidKeyException : GeneralSecurityException
    {
        public InvalidKeyException(string message) : base(message) { }
        protected InvalidKeyException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class InvalidAlgorithmParameterException : GeneralSecurityException
    {
        public InvalidAlgorithmParameterException(string message) : base(message) { }
        protected InvalidAlgorithmParameterException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public class SecureRandom : java.lang.Object
    {
        /// <summary>
        /// The generator is never read and the class has no methods in this stub, unlike Java's
        /// SecureRandom, which hands out random bytes and numbers.
        /// </summary>
        private readonly RandomNumberGenerator _generator = RandomNumberGenerator.Create();
    }

    /// <summary>An RSA key; the public one encodes as X.509 SubjectPublicKeyInfo, as Java's does.</summary>
    public sealed class RsaKey : java.lang.Object, PublicKey, PrivateKey
    {
        internal RsaKey(RSAParameters parameters, bool isPrivate)
        {
            Parameters = parameters;
            IsPrivate = isPrivate;
        }

        internal RSAParameters Parameters { get; }

        internal bool IsPrivate { get; }

        public string getAlgorithm()
        {
            return "RSA";
        }

        public string getFormat()
        {
            // A private key has no format or encoding in this stub, unlike Java, where an RSA
            // private key reports "PKCS#8" and getEncoded gives its PKCS#8 bytes.
            return IsPrivate ? null : "X.509";
        }

        public byte[] getEncoded()
        {
            if (IsPrivate)
                return null;
            var rsaEncryption = Der(0x06, new byte[] { 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01 });
            var algorithm = Der(0x30, Concat(rsaEncryption, Der(0x05, new byte[0])));
            var rsaPublicKey = Der(0x30, Concat(DerInteger(Parameters.Modulus), DerInteger(Parameters.Exponent)));
            return Der(0x30, Concat(algorithm, Der(0x03, Concat(new byte[] { 0 }, rsaPublicKey))));
        }

        private static byte[] DerInteger(byte[] unsigned)
        {
            var start = 0;
            while (start < unsigned.Length - 1 && unsigned[start] == 0)
                start++;
            var body = new byte[unsigned.Length - start];
            Array.Copy(unsigned, start, body, 0, body.Length);
            return Der(0x02, (body[0] & 0x80) != 0 ? Concat(new byte[] { 0 }, body) : body);
        }

        private static byte[] Der(byte tag, byte[] content)
        {
            var output = new MemoryStream();
            output.WriteByte(tag);
            if (content.Length < 0x80)
            {
                output.WriteByte((byte)content.Length);
            }
            else
            {
                var length = BitConverter.GetBytes(content.Length);
                Array.Reverse(length);
                var skip = 0;
                while (length[skip] == 0)
                    skip++;
                output.WriteByte((byte)(0x80 | (length.Length - skip)));
                output.Write(length, skip, length.Length - skip);
            }
            output.Write(content, 0, content.Length);
            return output.ToArray();
        }

        private static byte[] Concat(byte[] a, byte[] b)
        {
            var result = new byte[a.Length + b.Length];
            a.CopyTo(result, 0);
            b.CopyTo(result, a.Length);
            return result;
        }
    }

    public sealed class KeyPair : java.lang.Object
    {
        private readonly PublicKey _public;
        private readonly PrivateKey _private;

        public KeyPair(PublicKey publicKey, PrivateKey privateKey)
        {
            _public = publicKey;
            _private = privateKey;
        }

        public PublicKey getPublic()
        {
            return _public;
        }

        public PrivateKey getPrivate()
        {
            return _private;
        }
    }

    public sealed class KeyPairGenerator : java.lang.Object
    {
        private int _keySize = 2048;

        private KeyPairGenerator()
        {
        }

        public static KeyPairGenerator getInstance(string algorithm)
        {
            if (!string.Equals(algorithm, "RSA", StringComparison.OrdinalIgnoreCase))
                throw new NoSuchAlgorithmException(algorithm + " KeyPairGenerator not available");
            return new KeyPairGenerator();
        }

        public void initialize(int keySize, SecureRandom random)
        {
            // The random source is ignored in this stub, unlike Java, which draws the key material
            // from it. A size the provider cannot use fails only later, in generateKeyPair, with a
            // .NET CryptographicException rather than Java's InvalidParameterException here.
            _keySize = keySize;
        }

        public KeyPair generateKeyPair()
        {
            using (var rsa = new RSACryptoServiceProvider(_keySize))
            {
                var parameters = rsa.ExportParameters(true);
                return new KeyPair(new RsaKey(rsa.ExportParameters(false), false), new RsaKey(parameters, true));
            }
        }
    }
}

namespace javax.crypto
{
    using java.security;

    [Serializable]
    public class NoSuchPaddingException : GeneralSecurityException
    {
        public NoSuchPaddingException(string message) : base(message) { }
        protected NoSuchPaddingException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class BadPaddingException : GeneralSecurityException
    {
        public BadPaddingException(string message, System.Exception cause) : base(message, cause) { }
        protected BadPaddingException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public interface SecretKey : Key
    {
    }

    public sealed class Cipher : java.lang.Object
    {
        public const int ENCRYPT_MODE = 1;
        public const int DECRYPT_MODE = 2;

        private readonly string _algorithm;
        private int _mode;
        private Key _key;
        private byte[] _iv;

        private Cipher(string algorithm)
        {
            _algorithm = algorithm;
        }

        /// <summary>RSA/ECB/PKCS1Padding, or DES, DESede or AES with CBC/PKCS5Padding.</summary>
        public static Cipher getInstance(string transformation)
        {
            var parts = transformation.Split('/');
            var algorithm = parts[0].ToUpperInvariant();
            var mode = parts.Length > 1 ? parts[1].ToUpperInvariant() : null;
            var padding = parts.Length > 2 ? parts[2].ToUpperInvariant() : null;
            if (algorithm == "RSA")
            {
                if ((mode ?? "ECB") != "ECB")
                    throw new NoSuchAlgorithmException("Cannot find any provider supporting " + transformation);
                if ((padding ?? "PKCS1PADDING") != "PKCS1PADDING")
                    throw new NoSuchPaddingException(padding);
                return new Cipher("RSA");
            }
            // A bare "AES", "DES" or "DESede" throws here, and so does any mode but CBC. In Java a
            // bare name means ECB with PKCS5Padding.
            if (algorithm != "DES" && algorithm != "DESEDE" && algorithm != "AES" || mode != "CBC")
                throw new NoSuchAlgorithmException("Cannot find any provider supporting " + transformation);
            if (padding != "PKCS5PADDING")
                throw new NoSuchPaddingException(padding);
            return new Cipher(algorithm);
        }

        public void init(int mode, Key key)
        {
            // In this stub, DES, DESede and AES always need an IV through the three-argument
            // overload. Java makes a random IV in ENCRYPT_MODE and gives this message only in
            // DECRYPT_MODE.
            if (_algorithm != "RSA")
                throw new InvalidKeyException("Parameters missing");
            if (!(key is RsaKey))
                throw new InvalidKeyException("No installed provider supports this key: " + (key == null ? "(null)" : key.GetType().FullName));
            _mode = mode;
            _key = key;
        }

        public void init(int mode, Key key, java.security.spec.AlgorithmParameterSpec parameters)
        {
            if (_algorithm == "RSA")
            {
                init(mode, key);
                return;
            }
            if (!(key is spec.SecretKeySpec) || !string.Equals(key.getAlgorithm(), _algorithm, StringComparison.OrdinalIgnoreCase))
                throw new InvalidKeyException("Wrong algorithm: " + _algorithm + " required");
            var iv = (parameters as spec.IvParameterSpec)?.getIV();
            if (iv == null || iv.Length != (_algorithm == "AES" ? 16 : 8))
                throw new InvalidAlgorithmParameterException("Wrong IV length");
            using (var symmetric = Symmetric())
            {
                try
                {
                    // Setting the key here only checks it. A wrong length, or a weak DES key,
                    // raises CryptographicException, which is reported as InvalidKeyException;
                    // Java's DES accepts weak keys.
                    symmetric.Key = key.getEncoded();
                }
                catch (CryptographicException x)
                {
                    throw new InvalidKeyException(x.Message);
                }
            }
            _mode = mode;
            _key = key;
            _iv = iv;
        }

        public byte[] doFinal(byte[] input)
        {
            if (_key == null)
                throw new java.lang.IllegalStateException("Cipher not initialized");
            try
            {
                if (_algorithm == "RSA")
                {
                    using (var rsa = new RSACryptoServiceProvider())
                    {
                        rsa.ImportParameters(((RsaKey)_key).Parameters);
                        // Encrypting with the private key of a pair here uses its public half,
                        // unlike Java, which applies the private exponent with type 1 padding.
                        // Decrypting with a public key fails here, while Java accepts it.
                        return _mode == ENCRYPT_MODE ? rsa.Encrypt(input, false) : rsa.Decrypt(input, false);
                    }
                }
                using (var symmetric = Symmetric())
                {
                    symmetric.Mode = CipherMode.CBC;
                    symmetric.Padding = PaddingMode.PKCS7;
                    symmetric.Key = _key.getEncoded();
                    symmetric.IV = _iv;
                    using (var transform = _mode == ENCRYPT_MODE ? symmetric.CreateEncryptor() : symmetric.CreateDecryptor())
                        return transform.TransformFinalBlock(input, 0, input.Length);
                }
            }
            catch (CryptographicException x)
            {
                // Every CryptographicException becomes BadPaddingException here, including input
                // of a wrong length, for which Java throws IllegalBlockSizeException.
                throw new BadPaddingException(x.Message, x);
            }
        }

        private SymmetricAlgorithm Symmetric()
        {
            switch (_algorithm)
            {
                case "DES":
                    return DES.Create();
                case "DESEDE":
                    return TripleDES.Create();
                default:
                    return Aes.Create();
            }
        }
    }

    namespace spec
    {
        /// <summary>
        /// Two specs with the same key bytes and algorithm are not equal in this stub, since equals
        /// and hashCode are not overridden, unlike Java's SecretKeySpec.
        /// </summary>
        public class SecretKeySpec : java.lang.Object, SecretKey
        {
            private readonly byte[] _key;
            private readonly string _algorithm;

            public SecretKeySpec(byte[] key, string algorithm)
            {
                if (key == null || key.Length == 0 || algorithm == null)
                    throw new java.lang.IllegalArgumentException("Empty key");
                _key = (byte[])key.Clone();
                _algorithm = algorithm;
            }

            public string getAlgorithm()
            {
                return _algorithm;
            }

            public string getFormat()
            {
                return "RAW";
            }

            public byte[] getEncoded()
            {
                return (byte[])_key.Clone();
            }
        }

        public class IvParameterSpec : java.lang.Object, java.security.spec.AlgorithmParameterSpec
        {
            private readonly byte[] _iv;

            public IvParameterSpec(byte[] iv)
            {
                if (iv == null)
                    throw new java.lang.NullPointerException("IV missing");
                _iv = (byte[])iv.Clone();
            }

            public byte[] getIV()
            {
                return (byte[])_iv.Clone();
            }
        }
    }
}
