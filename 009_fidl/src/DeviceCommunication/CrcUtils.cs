using System;

namespace DeviceCommunication
{
    // This class defines some useful static functions
    // Mainly the crc calculation
    class CrcUtils
    {
        public static ushort CalculateCrc16(byte[] data)
        {
            ushort crc = 0xFFFF;
            foreach (var b in data)
            {
                crc ^= (ushort)(b << 8);

                for (var j = 0; j < 8; j++)
                {
                    if ((crc & 0x8000) > 0)
                    {
                        crc = (ushort)((crc << 1) ^ 0x1021);
                    }
                    else
                    {
                        crc = (ushort)(crc << 1);
                    }
                }
            }
            return crc;
        }


        /// <summary>
        /// Berechnet die CRC8-Checksumme eines Arrays nach dem bekannten Polynom
        /// P(x) = x8 + x2 + x + 1
        /// </summary>
        /// <param name="data">Array von Bytes</param>
        /// <returns>Byte: CRC8-Checksumme, CRC wird min. im 8Bit Big-Endian-Format angehängt</returns>
        public static byte CalculateCrc8(byte[] data)
        {
            byte sum = 0;

            for (int i = 0; i < data.Length; i++)
            {
                // xor mit Summe
                sum ^= data[i];

                // in 8Bit zerlegen und Polynom modulo 2 anwenden
                for (int j = 0; j < 8; j++)
                {
                    if ((sum & 0x80) != 0)
                    {
                        sum = (byte)((sum << 1) ^ 0x07);
                    }
                    else
                    {
                        sum <<= 1;
                    }
                }
            }
            return sum;  // Summencode ist die CRC-Prüfsumme
        }

        /// <summary>
        /// Berechnet den CRC8-Summencode für die übergebenen Daten
        /// und prüft diesen mit der empfangenen Prüfsumme auf Gleichheit.
        /// </summary>
        public static bool CheckCrc8(byte[] rcvData, byte receivedCrc)
        {
            if (CalculateCrc8(rcvData) == receivedCrc)
            {
                return (true);
            }
            return (false);
        }


        /// <summary>
        /// Prüfsumme aus allen Bytes der Datei berechnen (CRC) ohne die letzten beiden Crc-Bytes
        /// </summary>
        public static bool CheckCrc16(byte[] rcvData)
        {
            if (rcvData.Length < 3)
            {
                return false;
            }

            // Daten zu übertragen, die Prüfsumme aus den ersten Bytes berechnen.
            // Hier auch kompatibel zu Hyperterm, da das Crc-CCITT-Verfahren verwendet wird
            Byte[] bytesCRC = new Byte[rcvData.Length - 2];
            for (Int32 i = 0; i < bytesCRC.Length; i++)
            {
                bytesCRC[i] = rcvData[i];
            }
            Int32 crc = CalculateCrc16(bytesCRC);

            // Die letzten beiden Bytes dienen als CRC zur Kontrolle
            if (BitConverter.ToUInt16(rcvData, rcvData.Length-2) == crc)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public static byte[] AddCrc8(byte[] data)
        {
            var retv = new byte[data.Length + 1];

            for (int i = 0; i < data.Length; i++)
            {
                retv[i] = data[i];
            }

            retv[data.Length] = CalculateCrc8(data);

            return retv;
        }


        public static byte[] AddCrc16(byte[] data)
        {

            var retv = new byte[data.Length + 2];

            for (int i = 0; i < data.Length; i++)
            {
                retv[i] = data[i];
            }

            byte[] crc = BitConverter.GetBytes(CalculateCrc16(data));

            retv[data.Length] = crc[0];
            retv[data.Length + 1] = crc[1];

            return retv;
        }

    }
}
