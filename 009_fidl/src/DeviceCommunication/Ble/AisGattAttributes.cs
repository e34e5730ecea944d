/*
 * Holds two static Guids, parsed from fixed strings on first use, naming a GATT service and its
 * characteristic.
 */
using System;

namespace DeviceCommunication.Ble
{
    public static class AisGattAttributes
    {
        public static Guid TransparentUartService = Guid.Parse("49535343-fe7d-4ae5-8fa9-9fafd205e455");
        public static Guid TransparentUartCharacteristic = Guid.Parse("49535343-1e4d-4bd9-ba61-23c647249616");
    }
}
