namespace DeviceCommunication.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DeviceCommunication.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string BluetoothStateOff {
            get {
                return ResourceManager.GetString("BluetoothStateOff", resourceCulture);
            }
        }

        public static string BluetoothStateUnauthorized {
            get {
                return ResourceManager.GetString("BluetoothStateUnauthorized", resourceCulture);
            }
        }

        public static string connection_act_error_ble_not_supported {
            get {
                return ResourceManager.GetString("connection_act_error_ble_not_supported", resourceCulture);
            }
        }

        public static string connection_act_now_connected {
            get {
                return ResourceManager.GetString("connection_act_now_connected", resourceCulture);
            }
        }

        public static string connection_act_opening_connection {
            get {
                return ResourceManager.GetString("connection_act_opening_connection", resourceCulture);
            }
        }

        public static string connection_act_read_sensor_data {
            get {
                return ResourceManager.GetString("connection_act_read_sensor_data", resourceCulture);
            }
        }

        public static string MissingProbeData {
            get {
                return ResourceManager.GetString("MissingProbeData", resourceCulture);
            }
        }

        public static string NoCalibrationSelected {
            get {
                return ResourceManager.GetString("NoCalibrationSelected", resourceCulture);
            }
        }

        public static string NoResponseFromDevice {
            get {
                return ResourceManager.GetString("NoResponseFromDevice", resourceCulture);
            }
        }

        public static string UnknownProbeType {
            get {
                return ResourceManager.GetString("UnknownProbeType", resourceCulture);
            }
        }
    }
}
