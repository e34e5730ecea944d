/*
 * Receives remote calls for a NormalizationInterface object and turns each one into a local call
 * plus a reply. Deserialize indexes the m_method table by method id. The private wrappers stored
 * there pass the middleware and the object, cast back from m_object, to the public static Call
 * methods. Each Call method reads arguments with Deserializer, calls the interface, serializes the
 * outputs into a fixed-size buffer and replies through RemoteProcedureCallResponse with the
 * caller's context. Most replies carry a NormCtx. A non-Ok status from any step is returned at
 * once, and no response is sent.
 */
using System;
using System.Net.NetworkInformation;

using fidlgen.fidl;


namespace fidlgen.Algos
{
    // Stub for the NormalizationInterface interface.
    public class NormalizationInterfaceStub : Stub
    {
        /// <summary>
        /// Fills all seven slots below CountMethodId, so every accepted id has a delegate. Slot 0
        /// is the CallStubRelease handler.
        /// </summary>
        public NormalizationInterfaceStub(Middleware middleware, NormalizationInterface _interface)
        :base(_interface,middleware)
        {
            m_method[(byte)MethodId.MethodIdCallRelease] = CallStubRelease;
            m_method[(byte)MethodId.MethodIdGetMetaInfo] = GetMetaInfo;
			m_method[(byte)MethodId.MethodIdStart] = Start;
			m_method[(byte)MethodId.MethodIdSetTemperature] = SetTemperature;
			m_method[(byte)MethodId.MethodIdSetAirValue] = SetAirValue;
			m_method[(byte)MethodId.MethodIdSetMeasurement] = SetMeasurement;
			m_method[(byte)MethodId.MethodIdEnd] = End;
        }

        public override Status Deserialize(UInt64 context,byte methodId, byte[] data)
        {
            // With seven entries, id 6 runs End and id 7 or above returns InvalidMethod.
            if (methodId < m_method.Length)
            {
                return m_method[methodId].Invoke(context,data);
            }
            else
            {
                return Status.InvalidMethod;
            }
        }


        // method output is GetMetaInfoResponse 
        public static Status CallGetMetaInfo(Middleware middleware, NormalizationInterface _interface, UInt64 context,byte[] data)
        {
            Status status;
            NormMetaInfo norm_meta_info = new NormMetaInfo(); 
            // On failure the interface status is returned, and norm_meta_info is never serialized.
            status = _interface.GetMetaInfo(out norm_meta_info);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // Seven bytes are reserved for the serialized NormMetaInfo.
            byte[] dataOutput = new byte[7];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(false,norm_meta_info);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            // Ok is sent because every failure has already returned.
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method input is StartRequest and output is StartResponse 
        public static Status CallStart(Middleware middleware, NormalizationInterface _interface, UInt64 context,byte[] data)
        {
            Status status = new Status();
            sbyte  calwake_time = 0;
            bool   temperature_request = false;
            NormCtx  norm_context = new NormCtx(); 
            
            Deserializer sInput = new Deserializer(data);
            // The request is a single signed byte.
            sInput.Deserialize(ref calwake_time);
            
            byte[] dataOutput;

            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            // temperature_request and norm_context are produced by the interface.
            status = _interface.Start(calwake_time, out temperature_request, out norm_context);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // Five bytes: one for temperature_request and four for the NormCtx, the four bytes the
            // other methods reserve for it alone.
            dataOutput = new byte[5];
            Serializer sOutput = new Serializer(ref dataOutput);
            // The flag is written first, so the reply layout is bool then context.
            sOutput.Serialize(temperature_request);
            sOutput.Serialize(false,norm_context);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method input is SetTemperatureRequest and output is SetTemperatureResponse 
        public static Status CallSetTemperature(Middleware middleware, NormalizationInterface _interface, UInt64 context,byte[] data)
        {
            Status status = new Status();
            float  chip_temperature = 0.0f;
            NormCtx  norm_context = new NormCtx(); 
            
            Deserializer sInput = new Deserializer(data);
            // The request is a single float.
            sInput.Deserialize(ref chip_temperature);
            
            byte[] dataOutput;

            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            status = _interface.SetTemperature(chip_temperature, out norm_context);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // Four bytes for the NormCtx on its own.
            dataOutput = new byte[4];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(false,norm_context);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method input is SetAirValueRequest and output is SetAirValueResponse 
        public static Status CallSetAirValue(Middleware middleware, NormalizationInterface _interface, UInt64 context,byte[] data)
        {
            Status status = new Status();
            byte  air_value_count = 0;
            MeasurementRawValue[] measurement_results;
            NormCtx  norm_context = new NormCtx(); 
            
            Deserializer sInput = new Deserializer(data);
            // The count byte comes first because it sizes the array read next.
            sInput.Deserialize(ref air_value_count);
            // Checked before allocation, so a failed count read never decides the array length.
            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            // The length comes from one byte, so 0 to 255 entries; for example a count of 2
            // allocates two elements for the following read.
            measurement_results = new MeasurementRawValue[air_value_count];
            sInput.Deserialize(ref measurement_results);
            
            byte[] dataOutput;

            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            // The count is passed alongside the array, whose length already matches it.
            status = _interface.SetAirValue(air_value_count, measurement_results, out norm_context);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // Four bytes for the NormCtx.
            dataOutput = new byte[4];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(false,norm_context);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method input is SetMeasurementRequest and output is SetMeasurementResponse 
        public static Status CallSetMeasurement(Middleware middleware, NormalizationInterface _interface, UInt64 context,byte[] data)
        {
            Status status = new Status();
            byte  result_count = 0;
            MeasurementRawValue[] measurement_results;
            NormCtx  norm_context = new NormCtx(); 
            
            Deserializer sInput = new Deserializer(data);
            sInput.Deserialize(ref result_count);
            // Checked before allocation, so a failed count read never sizes the array.
            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            // The length comes from one byte, so 0 to 255 entries.
            measurement_results = new MeasurementRawValue[result_count];
            sInput.Deserialize(ref measurement_results);
            
            byte[] dataOutput;

            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            status = _interface.SetMeasurement(result_count, measurement_results, out norm_context);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // Four bytes for the NormCtx.
            dataOutput = new byte[4];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(false,norm_context);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method output is void 
        public static Status CallEnd(Middleware middleware, NormalizationInterface _interface, UInt64 context,byte[] data)
        {
            Status status;
            // End takes no arguments, so the request bytes are not read.
            status = _interface.End();
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // No output, so the payload is null.
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, null);
        }


        /// <summary>
        /// Each private wrapper matches the delegate signature stored in m_method and forwards to
        /// its static counterpart with this stub's middleware and object.
        /// </summary>
        private Status GetMetaInfo(UInt64 context,byte[] data)
        {
            return CallGetMetaInfo ( m_middleware, CallInterface(), context, data);
        }
        private Status Start(UInt64 context,byte[] data)
        {
            return CallStart ( m_middleware, CallInterface(), context, data);
        }
        private Status SetTemperature(UInt64 context,byte[] data)
        {
            return CallSetTemperature ( m_middleware, CallInterface(), context, data);
        }
        private Status SetAirValue(UInt64 context,byte[] data)
        {
            return CallSetAirValue ( m_middleware, CallInterface(), context, data);
        }
        private Status SetMeasurement(UInt64 context,byte[] data)
        {
            return CallSetMeasurement ( m_middleware, CallInterface(), context, data);
        }
        private Status End(UInt64 context,byte[] data)
        {
            return CallEnd ( m_middleware, CallInterface(), context, data);
        }

        /// <summary>
        /// Reads back from m_object the interface that the constructor handed to the base class.
        /// </summary>
        private NormalizationInterface CallInterface() 
        {
            return (NormalizationInterface)this.m_object;
        }
        
        /// <summary>
        /// Shared signature of every dispatch-table entry: the call context and the raw request
        /// bytes.
        /// </summary>
        public delegate Status delegateNormalizationInterfaceStub(UInt64 context,byte[] data);
        /// <summary>
        /// Sized by CountMethodId, so a new enum value grows the table, and the constructor must
        /// fill the new slot.
        /// </summary>
        private readonly delegateNormalizationInterfaceStub[] m_method = new delegateNormalizationInterfaceStub[(int)MethodId.CountMethodId];
        /// <summary>
        /// Value order fixes the wire ids, from CallRelease at 0 to End at 6. CountMethodId is the
        /// count, not a method.
        /// </summary>
        private enum MethodId : byte
        {
			MethodIdCallRelease,
			MethodIdGetMetaInfo,
			MethodIdStart,
			MethodIdSetTemperature,
			MethodIdSetAirValue,
			MethodIdSetMeasurement,
			MethodIdEnd,
            CountMethodId
        }
	}
}
