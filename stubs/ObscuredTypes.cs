// Stand-in for Anti-Cheat Toolkit's obscured types: the value is kept XOR'd with a random key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes {
	public struct ObscuredInt {
		int key, hidden;
		public static implicit operator ObscuredInt(int value) { int key = Random.Shared.Next(); return new ObscuredInt { key = key, hidden = value ^ key }; }
		public static implicit operator int(ObscuredInt value) => value.hidden ^ value.key;
		public override string ToString() => ((int)this).ToString();
	}

	public struct ObscuredFloat {
		int key, hidden;
		public static implicit operator ObscuredFloat(float value) { int key = Random.Shared.Next(); return new ObscuredFloat { key = key, hidden = BitConverter.SingleToInt32Bits(value) ^ key }; }
		public static implicit operator float(ObscuredFloat value) => BitConverter.Int32BitsToSingle(value.hidden ^ value.key);
		public override string ToString() => ((float)this).ToString();
	}
}
