// Stand-in for the channels of the Silverlight SDK's System.ServiceModel.PollingDuplex, client and
// server side; PollingDuplexBindingElement.cs says how they talk.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace System.ServiceModel.Channels
{
    /// <summary>
    /// Runs a blocking operation on a thread of its own behind the Begin/End pattern that WCF calls.
    /// </summary>
    internal static class AsyncWork
    {
        public static IAsyncResult Begin<T>(Func<T> work, AsyncCallback callback, object state)
        {
            Task<T> task = Task.Factory.StartNew(s => work(), state, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
            if (callback != null)
                task.ContinueWith(t => callback(t));
            return task;
        }

        public static IAsyncResult Begin(Action work, AsyncCallback callback, object state)
        {
            return Begin(() => { work(); return true; }, callback, state);
        }

        public static T End<T>(IAsyncResult result)
        {
            return ((Task<T>)result).GetAwaiter().GetResult();
        }

        public static int ToMilliseconds(TimeSpan timeout)
        {
            return timeout >= TimeSpan.FromMilliseconds(int.MaxValue) ? Timeout.Infinite : (int)Math.Max(0, timeout.TotalMilliseconds);
        }
    }

    /// <summary>
    /// What both ends share: the session id and the queue of received messages.
    /// </summary>
    internal abstract class PollingDuplexSessionChannel : ChannelBase, IDuplexSessionChannel, IDuplexSession
    {
        /// <summary>
        /// The SDK's polling duplex carries its polls as WS-MakeConnection messages. This stub uses
        /// its own poll, close and empty actions and a session header in this namespace instead.
        /// </summary>
        internal const string Namespace = "urn:wfdemo:polling-duplex";
        internal const string SessionHeader = "Session";
        internal const string PollAction = Namespace + "/poll";
        internal const string CloseAction = Namespace + "/close";
        internal const string EmptyAction = Namespace + "/empty";

        private readonly BlockingCollection<Message> _received = new BlockingCollection<Message>();
        private readonly CancellationTokenSource _closing = new CancellationTokenSource();

        protected PollingDuplexSessionChannel(ChannelManagerBase manager, string id, EndpointAddress localAddress, EndpointAddress remoteAddress, Uri via)
            : base(manager)
        {
            this.Id = id;
            this.LocalAddress = localAddress;
            this.RemoteAddress = remoteAddress;
            this.Via = via;
        }

        public string Id { get; private set; }
        public EndpointAddress LocalAddress { get; private set; }
        public EndpointAddress RemoteAddress { get; private set; }
        public Uri Via { get; private set; }

        public IDuplexSession Session
        {
            get { return this; }
        }

        public abstract void Send(Message message, TimeSpan timeout);

        public abstract void CloseOutputSession(TimeSpan timeout);

        public void Send(Message message)
        {
            this.Send(message, this.DefaultSendTimeout);
        }

        public IAsyncResult BeginSend(Message message, AsyncCallback callback, object state)
        {
            return this.BeginSend(message, this.DefaultSendTimeout, callback, state);
        }

        public IAsyncResult BeginSend(Message message, TimeSpan timeout, AsyncCallback callback, object state)
        {
            return AsyncWork.Begin(() => this.Send(message, timeout), callback, state);
        }

        public void EndSend(IAsyncResult result)
        {
            AsyncWork.End<bool>(result);
        }

        public Message Receive()
        {
            return this.Receive(this.DefaultReceiveTimeout);
        }

        public Message Receive(TimeSpan timeout)
        {
            Message message;
            if (!this.TryReceive(timeout, out message))
                throw new TimeoutException("No message came within " + timeout + ".");
            return message;
        }

        public IAsyncResult BeginReceive(AsyncCallback callback, object state)
        {
            return this.BeginReceive(this.DefaultReceiveTimeout, callback, state);
        }

        public IAsyncResult BeginReceive(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return AsyncWork.Begin(() => this.Receive(timeout), callback, state);
        }

        public Message EndReceive(IAsyncResult result)
        {
            return AsyncWork.End<Message>(result);
        }

        /// <summary>
        /// Once the peer has ended the session, gives true with no message, as WCF expects; a
        /// channel that is closing gives false.
        /// </summary>
        public bool TryReceive(TimeSpan timeout, out Message message)
        {
            message = null;
            try
            {
                return _received.TryTake(out message, AsyncWork.ToMilliseconds(timeout), _closing.Token) || _received.IsCompleted;
            }
            catch (OperationCanceledException)
            {
                return false;
            }
        }

        public IAsyncResult BeginTryReceive(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return AsyncWork.Begin(() =>
            {
                Message message;
                bool isReceived = this.TryReceive(timeout, out message);
                return Tuple.Create(isReceived, message);
            }, callback, state);
        }

        public bool EndTryReceive(IAsyncResult result, out Message message)
        {
            Tuple<bool, Message> received = AsyncWork.End<Tuple<bool, Message>>(result);
            message = received.Item2;
            return received.Item1;
        }

        public bool WaitForMessage(TimeSpan timeout)
        {
            return SpinWait.SpinUntil(() => _received.Count > 0 || _received.IsCompleted, AsyncWork.ToMilliseconds(timeout));
        }

        public IAsyncResult BeginWaitForMessage(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return AsyncWork.Begin(() => this.WaitForMessage(timeout), callback, state);
        }

        public bool EndWaitForMessage(IAsyncResult result)
        {
            return AsyncWork.End<bool>(result);
        }

        public void CloseOutputSession()
        {
            this.CloseOutputSession(this.DefaultCloseTimeout);
        }

        public IAsyncResult BeginCloseOutputSession(AsyncCallback callback, object state)
        {
            return this.BeginCloseOutputSession(this.DefaultCloseTimeout, callback, state);
        }

        public IAsyncResult BeginCloseOutputSession(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return AsyncWork.Begin(() => this.CloseOutputSession(timeout), callback, state);
        }

        public void EndCloseOutputSession(IAsyncResult result)
        {
            AsyncWork.End<bool>(result);
        }

        internal void Deliver(Message message)
        {
            _received.Add(message);
        }

        internal void EndReceiving()
        {
            _received.CompleteAdding();
        }

        protected override void OnOpen(TimeSpan timeout)
        {
        }

        protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return AsyncWork.Begin(() => this.OnOpen(timeout), callback, state);
        }

        protected override void OnEndOpen(IAsyncResult result)
        {
            AsyncWork.End<bool>(result);
        }

        protected override void OnClose(TimeSpan timeout)
        {
            _closing.Cancel();
        }

        protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return AsyncWork.Begin(() => this.OnClose(timeout), callback, state);
        }

        protected override void OnEndClose(IAsyncResult result)
        {
            AsyncWork.End<bool>(result);
        }

        protected override void OnAbort()
        {
            _closing.Cancel();
        }
    }

    /// <summary>
    /// Sends each message as an HTTP request and keeps one poll request open while it is open.
    /// </summary>
    internal sealed class PollingDuplexClientChannel : PollingDuplexSessionChannel
    {
        private readonly IRequestChannel _requestChannel;
        private readonly MessageVersion _version;
        private readonly TimeSpan _pollTimeout;

        public PollingDuplexClientChannel(ChannelManagerBase manager, IRequestChannel requestChannel, MessageVersion version, TimeSpan pollTimeout)
            : base(manager, Guid.NewGuid().ToString(), null, requestChannel.RemoteAddress, requestChannel.Via)
        {
            _requestChannel = requestChannel;
            _version = version;
            _pollTimeout = pollTimeout;
        }

        public override void Send(Message message, TimeSpan timeout)
        {
            this.request(message, timeout).Close();
        }

        /// <summary>
        /// Tells the server that this session ends.
        /// </summary>
        public override void CloseOutputSession(TimeSpan timeout)
        {
            this.Send(Message.CreateMessage(_version, CloseAction), timeout);
        }

        private Message request(Message message, TimeSpan timeout)
        {
            message.Headers.Add(MessageHeader.CreateHeader(SessionHeader, Namespace, this.Id));
            return _requestChannel.Request(message, timeout);
        }

        /// <summary>
        /// Polls while the channel is open; a poll that fails faults the channel.
        /// </summary>
        private void poll()
        {
            while (this.State == CommunicationState.Opened)
            {
                try
                {
                    Message answer = this.request(Message.CreateMessage(_version, PollAction, _pollTimeout.TotalMilliseconds), _pollTimeout + this.DefaultReceiveTimeout);
                    if (answer.Headers.Action == EmptyAction)
                        answer.Close();
                    else
                        this.Deliver(answer);
                }
                catch (Exception)
                {
                    if (this.State == CommunicationState.Opened)
                        this.Fault();
                }
            }
        }

        protected override void OnOpen(TimeSpan timeout)
        {
            _requestChannel.Open(timeout);
        }

        protected override void OnOpened()
        {
            base.OnOpened();
            new Thread(this.poll) { IsBackground = true }.Start();
        }

        protected override void OnClose(TimeSpan timeout)
        {
            base.OnClose(timeout);
            this.CloseOutputSession(timeout);
            _requestChannel.Close(timeout);
        }

        protected override void OnAbort()
        {
            base.OnAbort();
            _requestChannel.Abort();
        }
    }

    internal sealed class PollingDuplexChannelFactory : ChannelFactoryBase<IDuplexSessionChannel>
    {
        private readonly IChannelFactory<IRequestChannel> _requestFactory;
        private readonly MessageVersion _version;
        private readonly TimeSpan _pollTimeout;

        public PollingDuplexChannelFactory(IChannelFactory<IRequestChannel> requestFactory, MessageVersion version, TimeSpan pollTimeout)
        {
            _requestFactory = requestFactory;
            _version = version;
            _pollTimeout = pollTimeout;
        }

        protected override IDuplexSessionChannel OnCreateChannel(EndpointAddress address, Uri via)
        {
            return new PollingDuplexClientChannel(this, _requestFactory.CreateChannel(address, via), _version, _pollTimeout);
        }

        protected override void OnOpen(TimeSpan timeout)
        {
            _requestFactory.Open(timeout);
        }

        protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return AsyncWork.Begin(() => this.OnOpen(timeout), callback, state);
        }

        protected override void OnEndOpen(IAsyncResult result)
        {
            AsyncWork.End<bool>(result);
        }

        protected override void OnClose(TimeSpan timeout)
        {
            base.OnClose(timeout);
            _requestFactory.Close(timeout);
        }

        protected override void OnAbort()
        {
            base.OnAbort();
            _requestFactory.Abort();
        }
    }

    /// <summary>
    /// The server's side of a session: what it sends waits for the client's next poll.
    /// </summary>
    internal sealed class PollingDuplexServerChannel : PollingDuplexSessionChannel
    {
        private readonly BlockingCollection<Message> _outgoing = new BlockingCollection<Message>();

        public PollingDuplexServerChannel(ChannelManagerBase manager, string id, EndpointAddress localAddress)
            : base(manager, id, localAddress, new EndpointAddress(EndpointAddress.AnonymousUri), localAddress.Uri)
        {
            this.LastActivity = DateTime.UtcNow;
        }

        public DateTime LastActivity { get; set; }

        public override void Send(Message message, TimeSpan timeout)
        {
            _outgoing.Add(message);
        }

        public override void CloseOutputSession(TimeSpan timeout)
        {
        }

        /// <summary>
        /// The next message for the client, or null if none came within the timeout.
        /// </summary>
        public Message TakeOutgoing(TimeSpan timeout)
        {
            Message message;
            return _outgoing.TryTake(out message, AsyncWork.ToMilliseconds(timeout)) ? message : null;
        }
    }

    /// <summary>
    /// Answers every HTTP request of the reply channel beneath it and hands each new session to WCF
    /// as a channel.
    /// </summary>
    internal sealed class PollingDuplexChannelListener : ChannelListenerBase<IDuplexSessionChannel>
    {
        private readonly IChannelListener<IReplyChannel> _replyListener;
        private readonly MessageVersion _version;
        private readonly TimeSpan _inactivityTimeout;
        private readonly Dictionary<string, PollingDuplexServerChannel> _sessions = new Dictionary<string, PollingDuplexServerChannel>();
        private readonly BlockingCollection<IDuplexSessionChannel> _newSessions = new BlockingCollection<IDuplexSessionChannel>();
        private Timer _inactivityTimer;

        public PollingDuplexChannelListener(IChannelListener<IReplyChannel> replyListener, MessageVersion version, TimeSpan inactivityTimeout)
        {
            _replyListener = replyListener;
            _version = version;
            _inactivityTimeout = inactivityTimeout;
        }

        public override Uri Uri
        {
            get { return _replyListener.Uri; }
        }

        private void receiveRequests()
        {
            IReplyChannel replyChannel = _replyListener.AcceptChannel();
            replyChannel.Open();
            while (this.State == CommunicationState.Opened)
            {
                RequestContext context;
                try
                {
                    if (!replyChannel.TryReceiveRequest(this.DefaultReceiveTimeout, out context) || context == null)
                        continue;
                }
                catch (Exception)
                {
                    continue;
                }
                new Thread(() => this.answer(context)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// A poll is held until the session has a message or the poll's timeout passes; any other
        /// request is taken at once. Every request is answered, then closed.
        /// </summary>
        private void answer(RequestContext context)
        {
            try
            {
                Message request = context.RequestMessage;
                PollingDuplexServerChannel session = this.getSession(request.Headers.GetHeader<string>(PollingDuplexSessionChannel.SessionHeader, PollingDuplexSessionChannel.Namespace));
                session.LastActivity = DateTime.UtcNow;
                Message reply = null;
                if (request.Headers.Action == PollingDuplexSessionChannel.PollAction)
                    reply = session.TakeOutgoing(TimeSpan.FromMilliseconds(request.GetBody<double>()));
                else if (request.Headers.Action == PollingDuplexSessionChannel.CloseAction)
                    this.endSession(session);
                else
                    session.Deliver(request.CreateBufferedCopy(int.MaxValue).CreateMessage());
                context.Reply(reply ?? Message.CreateMessage(_version, PollingDuplexSessionChannel.EmptyAction));
                context.Close();
            }
            catch (Exception)
            {
                context.Abort();
            }
        }

        private PollingDuplexServerChannel getSession(string id)
        {
            lock (_sessions)
            {
                PollingDuplexServerChannel session;
                if (!_sessions.TryGetValue(id, out session))
                {
                    session = new PollingDuplexServerChannel(this, id, new EndpointAddress(this.Uri));
                    _sessions.Add(id, session);
                    _newSessions.Add(session);
                }
                return session;
            }
        }

        private void endSession(PollingDuplexServerChannel session)
        {
            lock (_sessions)
            {
                _sessions.Remove(session.Id);
            }
            session.EndReceiving();
        }

        private void endInactiveSessions()
        {
            List<PollingDuplexServerChannel> inactive;
            lock (_sessions)
            {
                inactive = _sessions.Values.Where(s => DateTime.UtcNow - s.LastActivity > _inactivityTimeout).ToList();
            }
            foreach (PollingDuplexServerChannel session in inactive)
                this.endSession(session);
        }

        /// <summary>
        /// Gives null once the listener is closed.
        /// </summary>
        protected override IDuplexSessionChannel OnAcceptChannel(TimeSpan timeout)
        {
            IDuplexSessionChannel channel;
            if (_newSessions.TryTake(out channel, AsyncWork.ToMilliseconds(timeout)) || _newSessions.IsCompleted)
                return channel;
            throw new TimeoutException("No new session came within " + timeout + ".");
        }

        protected override IAsyncResult OnBeginAcceptChannel(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return AsyncWork.Begin(() => this.OnAcceptChannel(timeout), callback, state);
        }

        protected override IDuplexSessionChannel OnEndAcceptChannel(IAsyncResult result)
        {
            return AsyncWork.End<IDuplexSessionChannel>(result);
        }

        protected override bool OnWaitForChannel(TimeSpan timeout)
        {
            return SpinWait.SpinUntil(() => _newSessions.Count > 0 || _newSessions.IsCompleted, AsyncWork.ToMilliseconds(timeout));
        }

        protected override IAsyncResult OnBeginWaitForChannel(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return AsyncWork.Begin(() => this.OnWaitForChannel(timeout), callback, state);
        }

        protected override bool OnEndWaitForChannel(IAsyncResult result)
        {
            return AsyncWork.End<bool>(result);
        }

        protected override void OnOpen(TimeSpan timeout)
        {
            _replyListener.Open(timeout);
        }

        protected override void OnOpened()
        {
            base.OnOpened();
            new Thread(this.receiveRequests) { IsBackground = true }.Start();
            _inactivityTimer = new Timer(state => this.endInactiveSessions(), null, _inactivityTimeout, _inactivityTimeout);
        }

        protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return AsyncWork.Begin(() => this.OnOpen(timeout), callback, state);
        }

        protected override void OnEndOpen(IAsyncResult result)
        {
            AsyncWork.End<bool>(result);
        }

        protected override void OnClose(TimeSpan timeout)
        {
            _newSessions.CompleteAdding();
            if (_inactivityTimer != null)
                _inactivityTimer.Dispose();
            _replyListener.Close(timeout);
        }

        protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
        {
            return AsyncWork.Begin(() => this.OnClose(timeout), callback, state);
        }

        protected override void OnEndClose(IAsyncResult result)
        {
            AsyncWork.End<bool>(result);
        }

        protected override void OnAbort()
        {
            _newSessions.CompleteAdding();
            _replyListener.Abort();
        }
    }
}
