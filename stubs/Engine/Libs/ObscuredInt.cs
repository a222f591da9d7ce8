// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredInt: an int kept in memory masked with a random key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// No Equals override, so equal values under different keys compare unequal, unlike the
    /// toolkit.
    /// </summary>
    [Serializable]
    public struct ObscuredInt
    {
        int currentCryptoKey;
        int hiddenValue;

        ObscuredInt(int value)
        {
            currentCryptoKey = Random.Shared.Next(1, int.MaxValue);
            hiddenValue = value ^ currentCryptoKey;
        }

        int Value { get { return hiddenValue ^ currentCryptoKey; } }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }

        public override string ToString() { return Value.ToString(); }
    }
}
