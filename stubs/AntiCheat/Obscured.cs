// Stand-in for the CodeStage Anti-Cheat Toolkit's ObscuredTypes: a value held hidden under a key
// (XOR of its bits), so it does not sit in memory as itself, with the implicit conversions and
// operators that the game uses. A default (zeroed) value reads as 0, 0f or false.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        private static int s_cryptoKey = 444444;
        private int currentCryptoKey;
        /// <summary>
        /// This stub keeps only the hidden value and its key, and it reports nothing. The toolkit's
        /// types also hold a plain decoy copy and tell the Obscured Cheating Detector when the two
        /// disagree.
        /// </summary>
        private int hiddenValue;

        private ObscuredInt(int value)
        {
            currentCryptoKey = s_cryptoKey;
            hiddenValue = value ^ currentCryptoKey;
        }

        private int Decrypt()
        {
            return hiddenValue ^ currentCryptoKey;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.Decrypt();
        }

        public static ObscuredInt operator ++(ObscuredInt input)
        {
            return new ObscuredInt(input.Decrypt() + 1);
        }

        public static ObscuredInt operator --(ObscuredInt input)
        {
            return new ObscuredInt(input.Decrypt() - 1);
        }

        public bool Equals(ObscuredInt other)
        {
            return Decrypt() == other.Decrypt();
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Decrypt().GetHashCode();
        }

        public override string ToString()
        {
            return Decrypt().ToString();
        }
    }

    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        private static int s_cryptoKey = 230887;
        private int currentCryptoKey;
        private int hiddenValue;

        private ObscuredFloat(float value)
        {
            currentCryptoKey = s_cryptoKey;
            hiddenValue = BitConverter.SingleToInt32Bits(value) ^ currentCryptoKey;
        }

        private float Decrypt()
        {
            return BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey);
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return value.Decrypt();
        }

        public bool Equals(ObscuredFloat other)
        {
            return Decrypt().Equals(other.Decrypt());
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredFloat other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Decrypt().GetHashCode();
        }

        public override string ToString()
        {
            return Decrypt().ToString();
        }
    }

    [Serializable]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        private static byte s_cryptoKey = 215;
        private byte currentCryptoKey;
        private int hiddenValue;

        private ObscuredBool(bool value)
        {
            currentCryptoKey = s_cryptoKey;
            hiddenValue = (value ? 213 : 181) ^ currentCryptoKey;
        }

        private bool Decrypt()
        {
            return currentCryptoKey != 0 && (hiddenValue ^ currentCryptoKey) == 213;
        }

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool(value);
        }

        public static implicit operator bool(ObscuredBool value)
        {
            return value.Decrypt();
        }

        public bool Equals(ObscuredBool other)
        {
            return Decrypt() == other.Decrypt();
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredBool other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Decrypt().GetHashCode();
        }

        public override string ToString()
        {
            return Decrypt().ToString();
        }
    }
}
