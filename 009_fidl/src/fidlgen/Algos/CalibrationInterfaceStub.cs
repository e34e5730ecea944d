/*
 * Receives remote calls for a CalibrationInterface object and turns each one into a local call
 * plus a reply. Deserialize indexes the m_method table by method id. The private wrappers stored
 * there pass the middleware and the object, cast back from m_object, to the public static Call
 * methods. Each Call method reads its arguments from the request with Deserializer, calls the
 * interface, serializes the outputs into a buffer sized for them, and answers through
 * RemoteProcedureCallResponse using the caller's context. Most replies carry a CalibrationCtx. Any
 * non-Ok status is returned before a response is sent.
 */
using System;
using System.Net.NetworkInformation;

using fidlgen.fidl;


namespace fidlgen.Algos
{
    // Stub for the CalibrationInterface interface.
    public class CalibrationInterfaceStub : Stub
    {
        /// <summary>
        /// Fills all nine slots below CountMethodId, so every accepted id reaches a delegate. Slot
        /// 0 is the CallStubRelease handler.
        /// </summary>
        public CalibrationInterfaceStub(Middleware middleware, CalibrationInterface _interface)
        :base(_interface,middleware)
        {
            m_method[(byte)MethodId.MethodIdCallRelease] = CallStubRelease;
            m_method[(byte)MethodId.MethodIdGetMetaInfo] = GetMetaInfo;
			m_method[(byte)MethodId.MethodIdStart] = Start;
			m_method[(byte)MethodId.MethodIdSetCalIndex] = SetCalIndex;
			m_method[(byte)MethodId.MethodIdSetNumOfStds] = SetNumOfStds;
			m_method[(byte)MethodId.MethodIdSetTemperature] = SetTemperature;
			m_method[(byte)MethodId.MethodIdSetMeasurement] = SetMeasurement;
			m_method[(byte)MethodId.MethodIdEnd] = End;
			m_method[(byte)MethodId.MethodIdDeleteCalibration] = DeleteCalibration;
        }

        public override Status Deserialize(UInt64 context,byte methodId, byte[] data)
        {
            // With nine entries, id 8 runs DeleteCalibration and id 9 or above returns
            // InvalidMethod.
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
        public static Status CallGetMetaInfo(Middleware middleware, CalibrationInterface _interface, UInt64 context,byte[] data)
        {
            Status status;
            CalMetaInfo meta_info = new CalMetaInfo(); 
            // The interface result replaces the default-constructed meta_info; on failure it is
            // never serialized.
            status = _interface.GetMetaInfo(out meta_info);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // Twelve bytes are reserved for the serialized CalMetaInfo.
            byte[] dataOutput = new byte[12];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(false,meta_info);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            // Ok is the remote status here because every failure has already returned.
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method input is StartRequest and output is StartResponse 
        public static Status CallStart(Middleware middleware, CalibrationInterface _interface, UInt64 context,byte[] data)
        {
            Status status = new Status();
            bool   first_time = false;
            sbyte  calwake_time = 0;
            CalibrationParams  params1 = new CalibrationParams(); 
            bool   temperature_request = false;
            CalibrationCtx  ctx = new CalibrationCtx(); 
            
            // Request order is first_time, then calwake_time, then the CalibrationParams
            // structure; a single status check after all three reads comes before the interface
            // call.
            Deserializer sInput = new Deserializer(data);
            sInput.Deserialize(ref first_time);
            sInput.Deserialize(ref calwake_time);
            sInput.Deserialize(false,out params1);
            
            byte[] dataOutput;

            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            // temperature_request and ctx are outputs filled by the interface, not read from the
            // request.
            status = _interface.Start(first_time, calwake_time, params1, out temperature_request, out ctx);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // Six bytes: one for temperature_request and five for the CalibrationCtx, the same
            // five bytes that the Set methods reserve for ctx alone.
            dataOutput = new byte[6];
            Serializer sOutput = new Serializer(ref dataOutput);
            // The flag is written before the context, so the reply layout is bool then ctx.
            sOutput.Serialize(temperature_request);
            sOutput.Serialize(false,ctx);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method input is SetCalIndexRequest and output is SetCalIndexResponse 
        public static Status CallSetCalIndex(Middleware middleware, CalibrationInterface _interface, UInt64 context,byte[] data)
        {
            Status status = new Status();
            byte  cal_index_idx = 0;
            CalibrationCtx  ctx = new CalibrationCtx(); 
            
            Deserializer sInput = new Deserializer(data);
            // The request is a single byte index.
            sInput.Deserialize(ref cal_index_idx);
            
            byte[] dataOutput;

            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            status = _interface.SetCalIndex(cal_index_idx, out ctx);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // Five bytes for a CalibrationCtx on its own.
            dataOutput = new byte[5];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(false,ctx);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method input is SetNumOfStdsRequest and output is SetNumOfStdsResponse 
        public static Status CallSetNumOfStds(Middleware middleware, CalibrationInterface _interface, UInt64 context,byte[] data)
        {
            Status status = new Status();
            byte  nof_stds = 0;
            CalibrationCtx  ctx = new CalibrationCtx(); 
            
            Deserializer sInput = new Deserializer(data);
            // The request is a single byte count.
            sInput.Deserialize(ref nof_stds);
            
            byte[] dataOutput;

            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            status = _interface.SetNumOfStds(nof_stds, out ctx);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // Five bytes for the CalibrationCtx.
            dataOutput = new byte[5];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(false,ctx);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method input is SetTemperatureRequest and output is SetTemperatureResponse 
        public static Status CallSetTemperature(Middleware middleware, CalibrationInterface _interface, UInt64 context,byte[] data)
        {
            Status status = new Status();
            bool   temperature_request = false;
            CalibrationCtx  ctx = new CalibrationCtx(); 
            
            Deserializer sInput = new Deserializer(data);
            // The request carries only a bool; this method reads no temperature value.
            sInput.Deserialize(ref temperature_request);
            
            byte[] dataOutput;

            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            status = _interface.SetTemperature(temperature_request, out ctx);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // Five bytes for the CalibrationCtx.
            dataOutput = new byte[5];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(false,ctx);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method input is SetMeasurementRequest and output is SetMeasurementResponse 
        public static Status CallSetMeasurement(Middleware middleware, CalibrationInterface _interface, UInt64 context,byte[] data)
        {
            Status status = new Status();
            byte  result_count = 0;
            MeasurementRawValue[] measurement_results;
            float  power = 0.0f;
            float  temperature = 0.0f;
            CalibrationCtx  ctx = new CalibrationCtx(); 
            
            Deserializer sInput = new Deserializer(data);
            // The count byte comes first because it sizes the array read next.
            sInput.Deserialize(ref result_count);
            // Checked before allocation, so a failed count read never decides the array length.
            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            // The length comes from one byte, so 0 to 255 entries; a count of 3 allocates three
            // elements, which the next read fills.
            measurement_results = new MeasurementRawValue[result_count];
            sInput.Deserialize(ref measurement_results);
            // power and temperature follow the array in the request, each as a float.
            sInput.Deserialize(ref power);
            sInput.Deserialize(ref temperature);
            
            byte[] dataOutput;

            // One check covers the array, power and temperature reads before the interface is
            // called.
            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            // result_count is passed alongside the array, whose length already equals it.
            status = _interface.SetMeasurement(result_count, measurement_results, power, temperature, out ctx);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            dataOutput = new byte[5];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(false,ctx);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method output is void 
        public static Status CallEnd(Middleware middleware, CalibrationInterface _interface, UInt64 context,byte[] data)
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


        // method input is CalibrationDelRequest and output is CalibrationDelResponse 
        public static Status CallDeleteCalibration(Middleware middleware, CalibrationInterface _interface, UInt64 context,byte[] data)
        {
            Status status = new Status();
            sbyte  cal_index_idx = 0;
            sbyte  std_number = 0;
            bool   ret = false;
            
            Deserializer sInput = new Deserializer(data);
            // Both values are read as signed bytes, index first and then std_number.
            sInput.Deserialize(ref cal_index_idx);
            sInput.Deserialize(ref std_number);
            
            byte[] dataOutput;

            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            status = _interface.DeleteCalibration(cal_index_idx, std_number, out ret);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // One byte for the bool ret.
            dataOutput = new byte[1];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(ret);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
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
        private Status SetCalIndex(UInt64 context,byte[] data)
        {
            return CallSetCalIndex ( m_middleware, CallInterface(), context, data);
        }
        private Status SetNumOfStds(UInt64 context,byte[] data)
        {
            return CallSetNumOfStds ( m_middleware, CallInterface(), context, data);
        }
        private Status SetTemperature(UInt64 context,byte[] data)
        {
            return CallSetTemperature ( m_middleware, CallInterface(), context, data);
        }
        private Status SetMeasurement(UInt64 context,byte[] data)
        {
            return CallSetMeasurement ( m_middleware, CallInterface(), context, data);
        }
        private Status End(UInt64 context,byte[] data)
        {
            return CallEnd ( m_middleware, CallInterface(), context, data);
        }
        private Status DeleteCalibration(UInt64 context,byte[] data)
        {
            return CallDeleteCalibration ( m_middleware, CallInterface(), context, data);
        }

        /// <summary>
        /// Reads back from m_object the interface that the constructor handed to the base class.
        /// </summary>
        private CalibrationInterface CallInterface() 
        {
            return (CalibrationInterface)this.m_object;
        }
        
        /// <summary>
        /// Shared signature of every dispatch-table entry: the call context and the raw request
        /// bytes.
        /// </summary>
        public delegate Status delegateCalibrationInterfaceStub(UInt64 context,byte[] data);
        /// <summary>
        /// Sized by CountMethodId, so a new enum value grows the table, and the constructor must
        /// fill the new slot.
        /// </summary>
        private readonly delegateCalibrationInterfaceStub[] m_method = new delegateCalibrationInterfaceStub[(int)MethodId.CountMethodId];
        /// <summary>
        /// Value order fixes the wire ids, from CallRelease at 0 to DeleteCalibration at 8.
        /// CountMethodId is the count, not a method.
        /// </summary>
        private enum MethodId : byte
        {
			MethodIdCallRelease,
			MethodIdGetMetaInfo,
			MethodIdStart,
			MethodIdSetCalIndex,
			MethodIdSetNumOfStds,
			MethodIdSetTemperature,
			MethodIdSetMeasurement,
			MethodIdEnd,
			MethodIdDeleteCalibration,
            CountMethodId
        }
	}
}
