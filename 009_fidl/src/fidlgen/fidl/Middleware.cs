/*
 * Middleware connects local and remote objects over an IChannel. Each outgoing request
 * (GetRemoteService, QueryInterface, RemoteProcedureCall) is serialized as a struct header plus an
 * optional payload and written to the channel. The caller then blocks on its own MessageContext
 * until OnDataReceived finds the matching response by its context value and signals it. Incoming
 * GetRemoteService and QueryInterface requests are answered in the receive callback: the object is
 * looked up, a stub is created and registered, and the reply carries the stub's ID, or 0 if
 * nothing was found. Incoming calls are copied into pooled RxBufferNode buffers and queued to the
 * worker thread, which returns them to the pool through RxBufferNode.Release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using fidlgen.osal.Event;

namespace fidlgen.fidl
{
    public class Middleware : IDataReceivedCallback
    {
        private static readonly char[] WorkerThreadName = { 'm', 'i', 'd', 'd', 'l', 'e', 'w', 'a', 'r', 'e', ' ', 'w', 'o', 'r', 'k', 'e', 'r' };

        /// <summary>
        /// The constructor builds every list and the buffer pool, starts the worker thread and
        /// registers the version object before it sets the channel callback. Incoming data routed
        /// to OnDataReceived therefore finds its state in place. MaxObjectsCount is not read here.
        /// </summary>
        public Middleware(IChannel channel, ulong communicationTimeout, ulong RxBufferCount = 2, ulong MaxObjectsCount = 10)
        {
            m_channel = channel;
            // The millisecond value is converted once by Event.TimeoutFromMs and stored as uint.
            // Every blocking request then waits with that converted value.
            SetCommunicationTimeout(communicationTimeout);
            m_messageContext = new List<MessageContext>();
            m_registeredObjects = new List<Tuple<Guid, IObject>>();
            m_registeredStub = new List<Stub>();
            m_emptyRxBufferStack = new Queue<RxBufferNode>();
            m_workerThread = new MiddlewareWorkerThread(this);

            // RxBufferCount limits how many incoming calls can wait for the worker at once. With
            // the default of 2, a third call that arrives before either buffer is released finds
            // the queue empty and makes OnDataReceived throw.
            for (var avail = 0UL; avail < RxBufferCount; avail++)
            {
                m_emptyRxBufferStack.Enqueue(new RxBufferNode());
            }

            m_workerThread.GetThread.Start();
            m_workerThread.GetThread.SetName(WorkerThreadName);
            ProxyHelper.RegisterFidlVersionObject(this);
            m_channel.SetCallback(this);
        }

        /// <summary>
        /// The finalizer runs the same shutdown as an explicit Stop. Stop ends with
        /// GC.SuppressFinalize, so after an explicit Stop this finalizer does not run.
        /// </summary>
        ~Middleware()
        {
            Stop();
        }

        /// <summary>
        /// Shutdown runs in this order: release all stubs, detach from the channel so no further
        /// data arrives, drain the buffer pool, drop the registered objects' references, then stop
        /// the worker thread.
        /// </summary>
        public void Stop()
        {
            Reset();
            m_channel.SetCallback(null);

            // The outer count check keeps Dequeue off an empty queue, where it would throw
            // InvalidOperationException. The loop removes one node per pass and exits once the
            // count reaches zero.
            if (m_emptyRxBufferStack.Count() > 0)
            {
                while (m_emptyRxBufferStack.Dequeue() != null)
                {
                    if (m_emptyRxBufferStack.Count() == 0)
                    {
                        break;
                    }
                }
            }

            // UnregisterObject releases the object's stubs and its reference but does not remove
            // the tuple from m_registeredObjects. Iterating the list directly is therefore not
            // disturbed by the call.
            foreach (var stub in m_registeredObjects)
            {
                UnregisterObject(stub.Item2);
            }

            m_workerThread.GetThread.Stop();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Every registered stub gets one Release. ToArray takes a snapshot, so the loop is
        /// unaffected if releasing a stub changes m_registeredStub.
        /// </summary>
        public void Reset()
        {
            foreach (var stub in m_registeredStub.ToArray())
            {
                stub.Release();
            }
        }

        public void SetCommunicationTimeout(ulong communicationTimeout)
        {
            m_communicationTimeout = Event.TimeoutFromMs(communicationTimeout);
        }

        /// <summary>
        /// Each service GUID maps to at most one object. A null object or an already used GUID
        /// returns false without taking a reference. On success the AddRef here is balanced by the
        /// Release in UnregisterObject.
        /// </summary>
        public bool RegisterObject(IObject obj, Guid serviceGuid)
        {
            if (obj != null)
            {
                if (m_registeredObjects.Any(x => x.Item1.Equals(serviceGuid)))
                {
                    return false;
                }

                m_registeredObjects.Add(new Tuple<Guid, IObject>(serviceGuid, obj));
                obj.AddRef();
                return true;
            }

            return false;
        }

        /// <summary>
        /// The return value tells whether the object was registered, compared with Equals. Stubs
        /// are matched by reference equality on their m_object. Every non-null obj gets one
        /// Release, whether or not it was found.
        /// </summary>
        public bool UnregisterObject(IObject obj)
        {
            var ret = false;

            if (obj != null)
            {
                ret = m_registeredObjects.Any(x => x.Item2.Equals(obj));

                if (ret)
                {
                    // A snapshot is iterated so that a stub releasing itself cannot invalidate the
                    // enumeration.
                    foreach (var stub in m_registeredStub.ToArray())
                    {
                        var remTar = stub.m_object;

                        if (remTar == obj)
                        {
                            stub.Release();
                        }
                    }
                }

                obj.Release();
            }

            return ret;
        }

        /// <summary>
        /// The object ID sent to peers is the stub's hash code widened to ulong. A hash of -5
        /// becomes 0xFFFFFFFFFFFFFFFB. StubFromObjectId casts it back to int, which gives -5 again,
        /// so the lookup matches.
        /// </summary>
        public ulong RegisterStub(Stub stub)
        {
            m_registeredStub.Add(stub);
            stub.AddRef();
            return (ulong)stub.GetHashCode();
        }

        public bool UnregisterStub(Stub stub)
        {
            // Only the first matching entry is removed, and no Release is called here. A null or
            // unregistered stub returns false.
            return (stub != null && m_registeredStub.Remove(stub));
        }

        public Status GetRemoteService<_Interface>(Guid serviceGuid, out _Interface iface)
        {
            // The interface is identified by the GUID attached to the generic type argument. When
            // the lookup fails, iface becomes the null result cast to _Interface.
            Guid guid = typeof(_Interface).GUID;
            var status = GetRemoteService(serviceGuid, guid, out var tempIface);
            iface = (_Interface)tempIface;
            return status;
        }

        public Status GetLocalService<_Interface>(Guid serviceGuid, out _Interface iface)
        {
            Guid guid = typeof(_Interface).GUID;
            var status = GetLocalService(serviceGuid, guid, out var tempIface);
            iface = (_Interface)tempIface;
            return status;
        }

        /// <summary>
        /// Asks the peer for another interface of an object it already exposes under objectId. The
        /// reply uses the same ObjectIdMessageResponseData format as GetRemoteService, so a
        /// GetRemoteServiceMessageContext receives the new ID.
        /// </summary>
        public Status QueryInterface(ulong objectId, Guid requestedInterface, out IObject iface)
        {
            var messageData = new QueryInterfaceMessageData
            {
                command = MiddlewareMessage.QueryInterface,
                context = 0,
                objectId = objectId,
                interfaceGuid = requestedInterface
            };

            var messageContext = new MessageContext(default(GetRemoteServiceMessageContext));
            m_messageContext.Add(messageContext);
            // The context value only exists once the MessageContext is constructed, because it is
            // derived from a hash code. The peer echoes it back, and OnDataReceived uses it to
            // find this waiter.
            messageData.context = messageContext.context;
            var data = GetBytes(ref messageData, null);
            var status = m_channel.Write(data);
            iface = null;

            if (status == Status.Ok)
            {
                // Waiting starts only after a successful write. A failed write returns the
                // channel's status with iface left null.
                status = messageContext.com.WaitWithTimeout(m_communicationTimeout);

                if (status == Status.Ok)
                {
                    iface = ProxyHelper.CreateProxy(this, requestedInterface, messageContext.getRemoteService.objectId);
                    status = iface != null ? Status.Ok : Status.InvalidType;
                }
            }

            // The context is removed on every path. A response that arrives after a timeout
            // therefore finds no index and is dropped.
            m_messageContext.Remove(messageContext);
            return status;
        }

        /// <summary>
        /// outputData is held by the message context, and OnDataReceived copies the response
        /// payload into it at offset 0. The caller must size it for the longest expected reply, or
        /// Array.Copy throws in the receive callback.
        /// </summary>
        public Status RemoteProcedureCall(ulong objectId, byte methodId, byte[] inputData, ref byte[] outputData)
        {
            var messageData = new RemoteProcedureCallMessageData
            {
                command = MiddlewareMessage.RemoteProcedureCall,
                context = 0,
                objectId = objectId,
                methodId = (MethodId)methodId,
            };

            var messageContext = new MessageContext(new RemoteProcedureCallMessageContext(outputData));
            m_messageContext.Add(messageContext);
            // The correlation value comes from the RemoteProcedureCallMessageContext's hash code,
            // not from the outer MessageContext.
            messageData.context = messageContext.context;
            var data = GetBytes(ref messageData, inputData);
            var status = m_channel.Write(data);

            if (status == Status.Ok)
            {
                status = messageContext.com.WaitWithTimeout(m_communicationTimeout);
            }

            m_messageContext.Remove(messageContext);
            return status;
        }

        /// <summary>
        /// Sent by the serving side. context must be the value taken from the incoming call, so the
        /// caller's OnDataReceived can match it. The status travels as a single byte.
        /// </summary>
        public Status RemoteProcedureCallResponse(ulong context, Status _status, byte[] responseData = null)
        {
            var messageData = new RemoteProcedureCallMessageResponseData
            {
                command = MiddlewareMessage.RemoteProcedureCallResponse,
                context = context,
                status = (byte)_status
            };

            var data = GetBytes(ref messageData, responseData);
            var status = m_channel.Write(data);
            return status;
        }

        /// <summary>
        /// No context is assigned and nothing waits. The result is only the outcome of the channel
        /// write.
        /// </summary>
        public Status RemoteProcedureCallOneWay(ulong objectId, byte methodId, byte[] inputData)
        {
            var messageData = new RemoteProcedureCallOneWayMessageData()
            {
                command = MiddlewareMessage.RemoteProcedureCallOneWay,
                objectId = objectId,
                methodId = (MethodId)methodId
            };

            var data = GetBytes(ref messageData, inputData);
            var status = m_channel.Write(data);
            return status;
        }

        /// <summary>
        /// Finds a stub by narrowing objectId to int and comparing it with each stub's hash code.
        /// Returns null when no stub matches.
        /// </summary>
        public Stub StubFromObjectId(ulong objectId)
        {
            try
            {
                return m_registeredStub.Find(x => x.GetHashCode().Equals((int)objectId));
            }
            catch (ArgumentNullException e)
            {
                throw new FidlException(
                    string.Format("Unable to find a service with object ID 0x{0:X}: {1}", objectId, e.ToString()));
            }
        }

        private Status GetRemoteService(Guid serviceGuid, Guid interfaceGuid, out IObject iface)
        {
            // Same request-and-wait flow as QueryInterface, but addressed by service GUID rather
            // than by object ID. The objectId from the reply is turned into a proxy. If no proxy
            // is produced, the result is InvalidType.
            iface = null;
            var messageData = new GetRemoteServiceMessageData
            {
                command = MiddlewareMessage.GetRemoteService,
                context = 0,
                interfaceGuid = interfaceGuid,
                serviceGuid = serviceGuid
            };

            var messageContext = new MessageContext(default(GetRemoteServiceMessageContext));
            m_messageContext.Add(messageContext);
            messageData.context = messageContext.context;

            var data = GetBytes(ref messageData, null);
            var status = m_channel.Write(data);

            if (status == Status.Ok)
            {
                status = messageContext.com.WaitWithTimeout(m_communicationTimeout);

                if (status == Status.Ok)
                {
                    iface = ProxyHelper.CreateProxy(this, interfaceGuid, messageContext.getRemoteService.objectId);
                    status = iface != null ? Status.Ok : Status.InvalidType;
                }
            }

            m_messageContext.Remove(messageContext);
            return status;
        }

        /// <summary>
        /// Resolves a service registered in this process with no channel traffic. A missing service
        /// and an unsupported interface both give InvalidType.
        /// </summary>
        private Status GetLocalService(Guid serviceGuid, Guid interfaceGuid, out IObject iface)
        {
            iface = null;

            var obj = FindRegisteredObject(serviceGuid);

            if (obj != null)
            {
                obj.QueryInterface(interfaceGuid, out iface);
                return iface != null ? Status.Ok : Status.InvalidType;
            }

            return Status.InvalidType;
        }

        /// <summary>
        /// Returns the new stub's object ID, or 0 when StubHelper produces no stub. That 0 is sent
        /// back to the peer as "not found".
        /// </summary>
        private ulong CreateAndRegisterStub(IObject obj, object ifacePointer, Guid requestedInterface)
        {
            var ret = 0UL;
            RefHelper.MakeRef(obj);
            var tmpStub = RefHelper.MakeRef(StubHelper.CreateStub(this, ifacePointer, requestedInterface));

            if (tmpStub.get() != null)
            {
                var stub = tmpStub.get();
                ret = RegisterStub(stub);
            }

            return ret;
        }

        /// <summary>
        /// Returns the object of the first tuple whose GUID equals serviceGuid, or null when none
        /// does.
        /// </summary>
        private IObject FindRegisteredObject(Guid serviceGuid)
        {
            IObject object_ = null;

            try
            {
                var obj = m_registeredObjects.Find(x => x.Item1.Equals(serviceGuid));

                if (obj != null)
                {
                    object_ = obj.Item2;
                }
            }
            catch (ArgumentNullException e)
            {
                throw new FidlException(
                    string.Format("Unable to find a registered service with GUID {0}: {1}", serviceGuid.ToString(), e.ToString()));
            }
            
            return object_;
        }

        /// <summary>
        /// The first byte selects the message type, so data must hold at least one byte. Commands
        /// not handled below are ignored, and the callback returns Ok for them as well.
        /// </summary>
        Status IDataReceivedCallback.OnDataReceived(byte[] data)
        {
            var command = (MiddlewareMessage)data[0];

            switch (command)
            {
                case MiddlewareMessage.GetRemoteService:
                {
                    var messageData = ConvertToStruct<byte[], GetRemoteServiceMessageData>(data);
                    // The reply copies the request's context so the requester can match it.
                    // objectId stays 0 when the service is unknown or does not support the
                    // interface.
                    var remoteServiceResponse = new ObjectIdMessageResponseData(MiddlewareMessage.GetRemoteServiceResponse, 0, 0)
                    {
                        context = messageData.context
                    };

                    var objectId = 0UL;
                    var obj = FindRegisteredObject(messageData.serviceGuid);

                    if (obj != null)
                    {
                        var interfaceGuid = messageData.interfaceGuid;
                        obj.QueryInterface(interfaceGuid, out var iface);

                        if (iface != null)
                        {
                            objectId = CreateAndRegisterStub(obj, iface, interfaceGuid);
                        }
                    }

                    remoteServiceResponse.objectId = objectId;
                    var bytes = GetBytes(ref remoteServiceResponse, null);
                    m_channel.Write(bytes);
                    break;
                }

                case MiddlewareMessage.QueryInterface:
                {
                    var messageData = ConvertToStruct<byte[], QueryInterfaceMessageData>(data);
                    var queryInterfaceResponse = new ObjectIdMessageResponseData(MiddlewareMessage.QueryInterfaceResponse, 0, 0)
                    {
                        context = messageData.context
                    };

                    // The peer addresses an object through a stub ID it received earlier. A new
                    // stub for the requested interface is registered under a fresh ID.
                    var stub = StubFromObjectId(messageData.objectId);
                    var objectId = 0UL;

                    if (stub != null)
                    {
                        var obj = stub.m_object;
                        var interfaceGuid = messageData.interfaceGuid;
                        obj.QueryInterface(interfaceGuid, out var iface);

                        if (iface != null)
                        {
                            objectId = CreateAndRegisterStub(obj, iface, interfaceGuid);
                        }
                    }

                    queryInterfaceResponse.objectId = objectId;
                    var bytes = GetBytes(ref queryInterfaceResponse, null);
                    m_channel.Write(bytes);
                    break;
                }

                // Both response types share the ObjectIdMessageResponseData layout. The object ID
                // is stored in the waiter's context before the waiter is signalled with Ok.
                case MiddlewareMessage.GetRemoteServiceResponse:
                case MiddlewareMessage.QueryInterfaceResponse:
                {
                    var messageData = ConvertToStruct<byte[], ObjectIdMessageResponseData>(data);

                    try
                    {
                        // A negative index means the requester has already removed its context,
                        // for example after a timeout, so the response is discarded.
                        var index = m_messageContext.FindIndex(x => x.context.Equals(messageData.context));

                        if (index < 0)
                        {
                            break;
                        }

                        m_messageContext[index].getRemoteService.objectId = messageData.objectId;
                        m_messageContext[index].com.Set(Status.Ok);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw new FidlException(
                            string.Format("Unable to find a {0} message with context ID 0x{1:X}: {2}", command.ToString(), messageData.context, e.ToString()));
                    }

                    break;
                }

                case MiddlewareMessage.RemoteProcedureCallResponse:
                {
                    var messageData = ConvertToStruct<byte[], RemoteProcedureCallMessageResponseData>(data);

                    try
                    {
                        var index = m_messageContext.FindIndex(x => x.context.Equals(messageData.context));

                        if (index < 0)
                        {
                            break;
                        }

                        // The payload is everything after the fixed header. With a hypothetical
                        // 12-byte header and a 40-byte message, 28 bytes are copied into
                        // outputData. A message of exactly header size copies nothing.
                        var headerSize = Marshal.SizeOf(typeof(RemoteProcedureCallMessageResponseData));
                        var payloadSize = data.Length - headerSize;

                        if (payloadSize != 0)
                        {
                            Array.Copy(data, headerSize, m_messageContext[index].remoteProcedureCall.outputData, 0, payloadSize);
                        }

                        // The status byte from the peer becomes the signalled status for the
                        // waiting caller.
                        m_messageContext[index].com.Set((Status)messageData.status);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw new FidlException(
                            string.Format("Unable to find a {0} message with context ID 0x{1:X}: {2}", command.ToString(), messageData.context, e.ToString()));
                    }

                    break;
                }

                // Calls are not executed in this callback. The message is copied into a pooled
                // buffer and queued to the worker thread. An empty pool raises
                // InvalidOperationException, which is rethrown as FidlException.
                case MiddlewareMessage.RemoteProcedureCall:
                case MiddlewareMessage.RemoteProcedureCallOneWay:
                    {
                        try
                        {
                            var buffer = m_emptyRxBufferStack.Dequeue();
                            // The buffer holds Configuration.Framing.MaxPayloadSize bytes, and
                            // bufferSize records how many of them are valid. A longer message
                            // makes Array.Copy throw ArgumentException, which this catch does not
                            // wrap.
                            Array.Copy(data, buffer.buffer, data.Length);
                            buffer.bufferSize = (ulong)data.Length;
                            m_workerThread.QueueWork(buffer);
                        }
                        catch (InvalidOperationException e)
                        {
                            throw new FidlException(
                                string.Format("Unable to dequeue a RX buffer for message ID {0}: {1}", command.ToString(), e.ToString()));
                        }

                        break;
                    }
            }

            return Status.Ok;
        }

        /// <summary>
        /// The array is pinned so the garbage collector cannot move it while Marshal reads from its
        /// address. data must be at least as long as _OutType's marshalled size.
        /// </summary>
        private static _OutType ConvertToStruct<_InType, _OutType>(_InType data) where _OutType : struct
        {
            var handle = GCHandle.Alloc(data, GCHandleType.Pinned);

            try
            {
                return (_OutType)(Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(_OutType)));
            }
            finally
            {
#pragma warning disable 618
                handle.Free();
#pragma warning restore 618
            }
        }

        /// <summary>
        /// The byte array is sized to the marshalled struct and pinned while StructureToPtr writes
        /// into it. fDeleteOld is false because the new array holds no earlier structure to free.
        /// </summary>
        private static byte[] ConvertToBytes<_InType>(ref _InType data)
        {
            var retByte = new byte[Marshal.SizeOf(data)];
            var handle = GCHandle.Alloc(retByte, GCHandleType.Pinned);

            try
            {
                Marshal.StructureToPtr(data, handle.AddrOfPinnedObject(), false);
            }
            finally
            {
#pragma warning disable 618
                handle.Free();
#pragma warning restore 618
            }

            return retByte;
        }

        /// <summary>
        /// Produces the wire format: marshalled header first, then the payload bytes. A null or
        /// empty payload yields the header alone.
        /// </summary>
        private static byte[] GetBytes<_InType>(ref _InType messageData, byte[] appendData)
        {
            IEnumerable<byte> retVal = ConvertToBytes(ref messageData);

            if (appendData != null && appendData.Length > 0)
            {
                retVal = retVal.Concat(appendData);
            }

            return retVal.ToArray();
        }

        /// <summary>
        /// Names the positions in a registry entry: the service GUID is Item1, the object is Item2,
        /// and there are 2 fields.
        /// </summary>
        private enum RegObjIndex
        {
            RegObjIndexServiceGuid = 0,
            RegObjIndexPtr = 1,
            RegObjIndexCount = 2
        };

        /// <summary>
        /// One instance exists per outstanding request. context is the correlation value sent on
        /// the wire, and com is what the caller waits on. Each constructor fills only one of
        /// getRemoteService and remoteProcedureCall.
        /// </summary>
        private class MessageContext
        {
            public ulong context;
            public MessageContextBase com;
            public GetRemoteServiceMessageContext getRemoteService;
            public RemoteProcedureCallMessageContext remoteProcedureCall;

            public MessageContext(GetRemoteServiceMessageContext _messageContext)
            {
                // The int hash code is reinterpreted as ulong without an overflow check. A hash of
                // -1 becomes 0xFFFFFFFFFFFFFFFF, and the response must echo exactly that value.
                context = unchecked((ulong)GetHashCode());
                com = new MessageContextBase();
                getRemoteService = _messageContext;
            }

            public MessageContext(RemoteProcedureCallMessageContext _messageContext)
            {
                context = unchecked((ulong)_messageContext.GetHashCode());
                com = new MessageContextBase();
                remoteProcedureCall = _messageContext;
            }
        };
        
        private IChannel m_channel;
        private List<MessageContext> m_messageContext;
        private List<Tuple<Guid, IObject>> m_registeredObjects;
        private List<Stub> m_registeredStub;

        /// <summary>
        /// Public so that RxBufferNode.Release can return buffers. Although named a stack, it is a
        /// Queue, so free buffers are reused in first-in, first-out order.
        /// </summary>
        public Queue<RxBufferNode> m_emptyRxBufferStack;
        private MiddlewareWorkerThread m_workerThread;
        private uint m_communicationTimeout;
    }

    /// <summary>
    /// A receive buffer of fixed capacity MaxPayloadSize, reused across incoming calls. bufferSize
    /// is the valid length of the current message.
    /// </summary>
    public class RxBufferNode
    {
        public RxBufferNode()
        {
            buffer = new byte[Configuration.Framing.MaxPayloadSize];
        }

        /// <summary>
        /// Clears the length and puts the node back in the middleware's pool. It should run once
        /// for each dequeued buffer: skipping it shrinks the pool, and repeating it enqueues the
        /// same node twice.
        /// </summary>
        public void Release(ref Middleware middleware)
        {
            bufferSize = 0;
            middleware.m_emptyRxBufferStack.Enqueue(this);
        }

        public byte[] buffer;
        public ulong bufferSize;
    }
}
