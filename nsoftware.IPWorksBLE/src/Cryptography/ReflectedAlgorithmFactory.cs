/*
 * Supplies cryptographic algorithms in two ways: a factory that forwards every request by
 * reflection to a provider object named by type, and a DES implementation. The factory builds the
 * provider once in its constructor. Each call then capitalizes a method name, finds a public
 * method whose parameter types exactly match the arguments' runtime types, and invokes it.
 * Failures come back as CryptographicException. DesCipher refuses keys found in its weak and
 * semi-weak tables before storing them. Its encrypt and decrypt transforms each expand the key
 * into 32 subkeys once, then run every block through DesAlgorithm.
 */
namespace nsoftware.IPWorksBLE.Cryptography {
    internal sealed class ReflectedAlgorithmFactory : AlgorithmProviderBase {
        /// <summary>
        /// Upper-cases only the first character, so "getHashAlgorithms" becomes
        /// "GetHashAlgorithms". Reading name[0] requires a non-empty string.
        /// </summary>
        private static string Capitalize(string name) {
            char first = name[0];
            if (!char.IsUpper(first)) {
                name = string.Concat(char.ToUpper(first), name.Substring(1));
            }
            return name;
        }
        /// <summary>
        /// Matching uses each argument's runtime type, so a string argument selects an overload
        /// taking string. A null args array searches for a parameterless method. GetMethod returns
        /// null when nothing matches, and the resulting invoke failure is reported as "method does
        /// not exist." An exception thrown inside the target arrives as TargetInvocationException,
        /// so its own message is reported instead.
        /// </summary>
        private static object InvokeMethod(object target, string methodName, object[] args) {
            try {
                methodName = Capitalize(methodName);
                System.Type[] argTypes = new System.Type[0];
                if (args != null) {
                    argTypes = new System.Type[args.Length];
                    for (int i = 0; i < args.Length; i++) {
                        argTypes[i] = args[i].GetType();
                    }
                }
                System.Type type = target.GetType();
                System.Reflection.MethodInfo method = type.GetMethod(methodName, argTypes);
                return method.Invoke(target, args);
            } catch (System.Exception ex) {
                throw new System.Security.Cryptography.CryptographicException("Could not call method \"" + methodName + "\": " + (ex is System.Reflection.TargetInvocationException ? EngineException.GetMessage(ex) : "method does not exist."), ex);
            }
        }
        /// <summary>
        /// Wraps InvokeMethod for the one-string-argument lookups and adds the requested kind and
        /// name to the message. The new exception carries no inner exception, so only the nested
        /// message text survives.
        /// </summary>
        private static object CreateNamedInstance(object target, string methodName, string name, string kind) {
            try {
                object[] args = new object[1];
                args[0] = name;
                return InvokeMethod(target, methodName, args);
            } catch (System.Exception ex) {
                string[] parts = new string[6];
                parts[0] = "Could not create instance of ";
                parts[1] = kind;
                parts[2] = " \"";
                parts[3] = name;
                parts[4] = "\": ";
                parts[5] = EngineException.GetMessage(ex);
                throw new System.Security.Cryptography.CryptographicException(string.Concat(parts));
            }
        }
        /// <summary>
        /// Set once in the constructor and read by every override; provider is the only target of
        /// the reflected calls.
        /// </summary>
        private string providerName = "";
        private object provider = null;
        /// <summary>
        /// The assembly-qualified or loadable type name is resolved with Type.GetType and
        /// instantiated through the base helper. The same string is kept as the provider name.
        /// </summary>
        public ReflectedAlgorithmFactory(string typeName) {
            provider = AlgorithmProviderBase.CreateInstanceOf(System.Type.GetType(typeName));
            this.providerName = typeName;
        }
        public override string GetProviderName() {
            return this.providerName;
        }
        public override System.Collections.IList GetAsymmetricAlgorithmNames() {
            return (System.Collections.IList)InvokeMethod(provider, "getAsymmetricAlgorithms", null);
        }
        public override System.Collections.IList GetHashAlgorithmNames() {
            return (System.Collections.IList)InvokeMethod(provider, "getHashAlgorithms", null);
        }
        /// <summary>
        /// Falls back to the plain hash list when the provider lacks getTLSHashAlgorithms or that
        /// call throws, because InvokeMethod turns both cases into CryptographicException.
        /// </summary>
        public override System.Collections.IList GetAllHashNames() {
            try {
                return (System.Collections.IList)InvokeMethod(provider, "getTLSHashAlgorithms", null);
            } catch (System.Security.Cryptography.CryptographicException) {
                return GetHashAlgorithmNames();
            }
        }
        public override System.Collections.IList GetKeyedHashNames() {
            return (System.Collections.IList)InvokeMethod(provider, "getKeyedHashAlgorithms", null);
        }
        public override System.Collections.IList GetRandomGeneratorNames() {
            return (System.Collections.IList)InvokeMethod(provider, "getRandomNumberGenerators", null);
        }
        public override System.Collections.IList GetSymmetricAlgorithmNames() {
            return (System.Collections.IList)InvokeMethod(provider, "getSymmetricAlgorithms", null);
        }
        public override System.Security.Cryptography.AsymmetricAlgorithm CreateAsymmetricAlgorithm(string name) {
            return (System.Security.Cryptography.AsymmetricAlgorithm)CreateNamedInstance(provider, "getAsymmetricAlgorithm", name, "asymmetric algorithm");
        }
        public override System.Security.Cryptography.HashAlgorithm CreateHashAlgorithm(string name) {
            return (System.Security.Cryptography.HashAlgorithm)CreateNamedInstance(provider, "getHashAlgorithm", name, "hash algorithm");
        }
        /// <summary>
        /// Both attempts call the same provider method with the same name. If the first fails, the
        /// exception that escapes is the second one, labelled "hash algorithm".
        /// </summary>
        public override System.Security.Cryptography.HashAlgorithm CreateDigestAlgorithm(string name) {
            try {
                return (System.Security.Cryptography.HashAlgorithm)CreateNamedInstance(provider, "getHashAlgorithm", name, "tls hash algorithm");
            } catch (System.Security.Cryptography.CryptographicException) {
                return CreateHashAlgorithm(name);
            }
        }
        public override System.Security.Cryptography.KeyedHashAlgorithm CreateKeyedHashAlgorithm(string name) {
            return (System.Security.Cryptography.KeyedHashAlgorithm)CreateNamedInstance(provider, "getKeyedHashAlgorithm", name, "keyed hash algorithm");
        }
        public override System.Security.Cryptography.RandomNumberGenerator CreateRandomNumberGenerator(string name) {
            return (System.Security.Cryptography.RandomNumberGenerator)CreateNamedInstance(provider, "getRandomNumberGenerator", name, "random number generator");
        }
        public override System.Security.Cryptography.SymmetricAlgorithm CreateSymmetricAlgorithm(string name) {
            return (System.Security.Cryptography.SymmetricAlgorithm)CreateNamedInstance(provider, "getSymmetricAlgorithm", name, "symmetric algorithm");
        }
    }
    internal class DesCipher : SymmetricBase {
        private static byte[][] weakKeys;
        private static byte[][] semiWeakKeys;
        /// <summary>
        /// Defaults are a 64-bit key and block, a 64-bit feedback size, CBC mode and no padding.
        /// Callers must therefore supply whole 8-byte blocks unless they change PaddingValue.
        /// </summary>
        public DesCipher() {
            System.Security.Cryptography.KeySizes[] sizes = new System.Security.Cryptography.KeySizes[1];
            sizes[0] = new System.Security.Cryptography.KeySizes(64, 64, 0);
            LegalKeySizesValue = sizes;
            sizes = new System.Security.Cryptography.KeySizes[1];
            sizes[0] = new System.Security.Cryptography.KeySizes(64, 64, 0);
            LegalBlockSizesValue = sizes;
            BlockSizeValue = 64;
            FeedbackSizeValue = 64;
            KeySizeValue = 64;
            ModeValue = System.Security.Cryptography.CipherMode.CBC;
            PaddingValue = System.Security.Cryptography.PaddingMode.None;
        }
        public override System.Security.Cryptography.ICryptoTransform CreateDecryptor(byte[] key, byte[] iv) {
            return new DesDecryptTransform(key, iv, ModeValue, PaddingValue);
        }
        public override System.Security.Cryptography.ICryptoTransform CreateEncryptor(byte[] key, byte[] iv) {
            return new DesEncryptTransform(key, iv, ModeValue, PaddingValue);
        }
        public override void GenerateKey() {
            // 64 / 8 = 8 random bytes. Going through SetKey means a generated key that matches a
            // table entry throws instead of being kept.
            SetKey(CryptoFactory.GenerateRandomBytes(KeySizeValue / 8));
        }
        public override void GenerateIV() {
            // The IV length comes from the feedback size, 64 / 8 = 8 bytes, which matches the
            // block size set in the constructor.
            UpdateIV(CryptoFactory.GenerateRandomBytes(FeedbackSizeValue / 8));
        }
        public override void SetKey(byte[] key) {
            // Checking runs before base.SetKey, so a rejected key leaves the previously stored key
            // in place.
            ValidateKey(key, 0);
            base.SetKey(key);
        }
        protected static void ValidateKey(byte[] key, int offset) {
            if (IsWeakKey(key, 0) || IsSemiWeakKey(key, 0)) {
                throw new System.Security.Cryptography.CryptographicException("Invalid key: too weak.");
            }
        }
        /// <summary>
        /// Returns true only if all 8 bytes starting at offset equal one table row exactly, parity
        /// bits included. The key needs at least offset + 8 bytes, or indexing throws.
        /// </summary>
        public static bool IsSemiWeakKey(byte[] key, int offset) {
            for (int i = 0; i < semiWeakKeys.Length; i++) {
                int j = 0;
                // The inner loop stops at the first differing byte. j reaching 8 therefore means a
                // full match.
                while (j < 8 && semiWeakKeys[i][j] == key[j + offset]) {
                    j++;
                }
                if (j == 8) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Uses the same exact 8-byte comparison as IsSemiWeakKey, against the four-row weak table.
        /// </summary>
        public static bool IsWeakKey(byte[] key, int offset) {
            for (int i = 0; i < weakKeys.Length; i++) {
                int j = 0;
                while (j < 8 && weakKeys[i][j] == key[j + offset]) {
                    j++;
                }
                if (j == 8) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The static constructor fills both tables before any static member or instance is used,
        /// so IsWeakKey and IsSemiWeakKey never see null arrays.
        /// </summary>
        static DesCipher() {
            byte[][] keys = new byte[4][];
            keys[0] = new byte[] {1, 1, 1, 1, 1, 1, 1, 1};
            keys[1] = new byte[] {254, 254, 254, 254, 254, 254, 254, 254};
            keys[2] = new byte[] {31, 31, 31, 31, 14, 14, 14, 14};
            keys[3] = new byte[] {224, 224, 224, 224, 241, 241, 241, 241};
            weakKeys = keys;
            keys = new byte[12][];
            keys[0] = new byte[] {1, 254, 1, 254, 1, 254, 1, 254};
            keys[1] = new byte[] {254, 1, 254, 1, 254, 1, 254, 1};
            keys[2] = new byte[] {31, 224, 31, 224, 14, 241, 14, 241};
            keys[3] = new byte[] {224, 31, 224, 31, 241, 14, 241, 14};
            keys[4] = new byte[] {1, 224, 1, 224, 1, 241, 1, 241};
            keys[5] = new byte[] {224, 1, 224, 1, 241, 1, 241, 1};
            keys[6] = new byte[] {31, 254, 31, 254, 14, 254, 14, 254};
            keys[7] = new byte[] {254, 31, 254, 31, 254, 14, 254, 14};
            keys[8] = new byte[] {1, 31, 1, 31, 1, 14, 1, 14};
            keys[9] = new byte[] {31, 1, 31, 1, 14, 1, 14, 1};
            keys[10] = new byte[] {224, 254, 224, 254, 241, 254, 241, 254};
            keys[11] = new byte[] {254, 224, 254, 224, 254, 241, 254, 241};
            semiWeakKeys = keys;
        }
    }
    internal sealed class DesEncryptTransform : EncryptorBase {
        /// <summary>
        /// Filled once by ExpandKey from the first 8 key bytes and reused for every block. That is
        /// why the transform can be marked reusable.
        /// </summary>
        private uint[] subKeys = new uint[32];
        internal DesEncryptTransform(byte[] key, byte[] iv, System.Security.Cryptography.CipherMode mode, System.Security.Cryptography.PaddingMode padding) : base(iv, 8, 8, mode, padding) {
            DesAlgorithm.ExpandKey(key, 0, this.subKeys);
            multipleBlocks = true;
            reusable = true;
        }
        protected override void EncryptBlock() {
            // Encrypts the base class's 8-byte buffer in place with the precomputed subkeys.
            DesAlgorithm.EncryptBlock(buffer, this.subKeys);
        }
    }
    internal sealed class DesDecryptTransform : DecryptorBase {
        private uint[] subKeys = new uint[32];
        internal DesDecryptTransform(byte[] key, byte[] iv, System.Security.Cryptography.CipherMode mode, System.Security.Cryptography.PaddingMode padding) : base(iv, 8, 8, mode, padding) {
            DesAlgorithm.ExpandKey(key, 0, this.subKeys);
            multipleBlocks = true;
            reusable = true;
        }
        protected override void DecryptBlock() {
            // CFB and OFB decrypt by running the forward cipher on the feedback register and
            // XORing the result with the ciphertext. These modes therefore need EncryptBlock here.
            // Other modes need the inverse cipher.
            if (mode == System.Security.Cryptography.CipherMode.CFB || mode == System.Security.Cryptography.CipherMode.OFB) {
                DesAlgorithm.EncryptBlock(buffer, this.subKeys);
            } else {
                DesAlgorithm.DecryptBlock(buffer, this.subKeys);
            }
        }
    }
}
