using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using MMO.Common;
using MMO.Common.Operations;
using MMO.Common.Serialization;

namespace MMO.Client.Unity
{
    /// <summary>
    /// Sends requests of the registered operation types and hands each response to the oldest
    /// request of its type still waiting.
    /// </summary>
    public class OpManager
    {
        private readonly PhotonPeer m_peer;
        private readonly Dictionary<EType, Operation> m_operations = new Dictionary<EType, Operation>();
        private readonly Dictionary<EType, Queue<ActiveOperationData>> m_activeOperations = new Dictionary<EType, Queue<ActiveOperationData>>();

        public OpManager(PhotonPeer peer)
        {
            m_peer = peer;
        }

        /// <summary>
        /// Registering a type again replaces the earlier operation.
        /// </summary>
        public void Register(Operation operation)
        {
            m_operations[operation.Type] = operation;
        }

        /// <summary>
        /// Requests of this type still waiting are dropped with it.
        /// </summary>
        public void UnRegister(EType eType)
        {
            m_operations.Remove(eType);
            m_activeOperations.Remove(eType);
        }

        /// <summary>
        /// False when the type is not registered or the peer could not send the request.
        /// </summary>
        public bool RequestOperation(EType eType, IOperationHandler handler, Action<IOperationHandler, EOpRet> finishCallback, bool bReliable)
        {
            if (!m_operations.ContainsKey(eType))
                return false;

            if (!m_peer.OpCustom((byte)eType, FieldMap.ToParams(handler.RequestData), bReliable))
                return false;

            Queue<ActiveOperationData> queue;
            if (!m_activeOperations.TryGetValue(eType, out queue))
            {
                queue = new Queue<ActiveOperationData>();
                m_activeOperations.Add(eType, queue);
            }
            queue.Enqueue(new ActiveOperationData() { m_handler = handler, m_finishCallback = finishCallback });
            return true;
        }

        /// <summary>
        /// False when no request of this type waits. A return code other than Ok skips the handler
        /// and reports Failed to the callback.
        /// </summary>
        public bool OnOperationResponsed(EType eType, Dictionary<byte, object> parameters, ReturnCode returnCode)
        {
            Queue<ActiveOperationData> queue;
            if (!m_activeOperations.TryGetValue(eType, out queue) || queue.Count == 0)
                return false;

            ActiveOperationData data = queue.Dequeue();
            EOpRet ret = EOpRet.Failed;
            if (returnCode == ReturnCode.Ok)
            {
                FieldMap.FromParams(data.m_handler.ResponseData, parameters);
                ret = data.m_handler.OnStart();
            }

            if (data.m_finishCallback != null)
                data.m_finishCallback(data.m_handler, ret);
            return true;
        }
    }
}
