/*
 * Computes a 16-bit CRC with polynomial 0x1021 and initial value 0xFFFF, feeding bits
 * most-significant first with no final XOR. Speed comes from a 256-entry table that the static
 * constructor fills once, before Calculate can first run. These parameters match the ones commonly
 * called CRC-16/CCITT-FALSE.
 */
namespace fidlgen.fidl.crc
{
    public static class Crc16
    {
        static readonly ushort Polynomial = 0x1021;
        static readonly ushort InitialValue = 0xFFFF;
        static ushort[] table = new ushort[256];

        static Crc16()
        {
            ushort value;
            for (int i = 0; i < table.Length; ++i)
            {
                // Each entry is the register that results from placing byte i in the high half and
                // then running eight shift-and-XOR polynomial steps.
                value = (ushort)(i << 8);
                for (int j = 0; j < 8; ++j)
                {
                    if ((value & 0x8000) != 0)
                        value = (ushort)((value << 1) ^ Polynomial);
                    else
                        value <<= 1;
                }
                table[i] = value;
            }
        }

        public static ushort Calculate(byte[] data)
        {
            ushort shiftRegister = InitialValue;

            for (int i = 0; i < data.Length; ++i)
            {
                // XORs the register's high byte with the next data byte to pick a table entry,
                // then XORs that entry into the register shifted left by one byte. The ushort cast
                // discards the bits shifted out. An empty array returns 0xFFFF unchanged.
                shiftRegister = (ushort)((shiftRegister << 8) ^ table[((shiftRegister >> 8) ^ (0xFF & data[i]))]);
            }

            return shiftRegister;
        }
    }

}
