using MMO.Common;

namespace MMO.Client.Unity.Simulation
{
    /// <summary>
    /// A request and the response that fills in for it; OnStart applies the response.
    /// </summary>
    public abstract class ClBaseOperationHandler<TRequest, TResponse> : IOperationHandler
    {
        public TRequest Request { get; private set; }
        public TResponse Response { get; private set; }

        public object RequestData { get { return Request; } }
        public object ResponseData { get { return Response; } }

        protected ClBaseOperationHandler(TRequest request, TResponse response)
        {
            Request = request;
            Response = response;
        }

        public abstract EOpRet OnStart();
    }
}
