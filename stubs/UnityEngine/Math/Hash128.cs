// Stand-in for Unity's UnityEngine.Hash128 (engine): called members only.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    // A 128-bit running hash: each Append folds the data into the current value (MD5 here,
    // so the digits differ from Unity's but are just as stable).
    [Serializable]
    public struct Hash128 : IEquatable<Hash128>
    {
        [SerializeField] private ulong _u64_0;
        [SerializeField] private ulong _u64_1;

        public void Append(string data) => Append(Encoding.Unicode.GetBytes(data));
        public void Append(int val) => Append(BitConverter.GetBytes(val));

        private void Append(byte[] data)
        {
            byte[] input = new byte[16 + data.Length];
            BitConverter.TryWriteBytes(input.AsSpan(0, 8), _u64_0);
            BitConverter.TryWriteBytes(input.AsSpan(8, 8), _u64_1);
            data.CopyTo(input, 16);
            byte[] digest = MD5.HashData(input);
            _u64_0 = BitConverter.ToUInt64(digest, 0);
            _u64_1 = BitConverter.ToUInt64(digest, 8);
        }

        public static bool operator ==(Hash128 a, Hash128 b) => a.Equals(b);
        public static bool operator !=(Hash128 a, Hash128 b) => !a.Equals(b);

        public bool Equals(Hash128 other) => _u64_0 == other._u64_0 && _u64_1 == other._u64_1;
        public override bool Equals(object other) => other is Hash128 h && Equals(h);
        public override int GetHashCode() => HashCode.Combine(_u64_0, _u64_1);

        // 32 lowercase hex digits.
        public override string ToString() => _u64_0.ToString("x16") + _u64_1.ToString("x16");
    }
}
