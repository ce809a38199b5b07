// Stand-in for PollingDuplexBindingElement of the Silverlight SDK's System.ServiceModel.PollingDuplex
// (client and server side), which no registry serves and Mono lacks. It gives a duplex session over
// the HTTP request/reply channels beneath it: the client sends each message as a request and keeps
// one poll request open, which the server answers with the session's next message, or with an empty
// answer once the client's poll timeout has passed. The listener keeps one session per client.
using System;

namespace System.ServiceModel.Channels
{
    public class PollingDuplexBindingElement : BindingElement
    {
        public PollingDuplexBindingElement()
        {
            this.ClientPollTimeout = TimeSpan.FromSeconds(15);
            this.InactivityTimeout = TimeSpan.FromMinutes(10);
        }

        /// <summary>
        /// Client side: how long the server may hold each poll before it answers empty.
        /// </summary>
        public TimeSpan ClientPollTimeout { get; set; }

        /// <summary>
        /// Server side: a session that sends nothing and polls no more for this long is ended.
        /// </summary>
        public TimeSpan InactivityTimeout { get; set; }

        public override BindingElement Clone()
        {
            return new PollingDuplexBindingElement { ClientPollTimeout = this.ClientPollTimeout, InactivityTimeout = this.InactivityTimeout };
        }

        public override T GetProperty<T>(BindingContext context)
        {
            return context.GetInnerProperty<T>();
        }

        public override bool CanBuildChannelFactory<TChannel>(BindingContext context)
        {
            return typeof(TChannel) == typeof(IDuplexSessionChannel) && context.CanBuildInnerChannelFactory<IRequestChannel>();
        }

        public override bool CanBuildChannelListener<TChannel>(BindingContext context)
        {
            return typeof(TChannel) == typeof(IDuplexSessionChannel) && context.CanBuildInnerChannelListener<IReplyChannel>();
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            MessageVersion version = context.Binding.MessageVersion;
            return (IChannelFactory<TChannel>)(object)new PollingDuplexChannelFactory(context.BuildInnerChannelFactory<IRequestChannel>(), version, this.ClientPollTimeout);
        }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            MessageVersion version = context.Binding.MessageVersion;
            return (IChannelListener<TChannel>)(object)new PollingDuplexChannelListener(context.BuildInnerChannelListener<IReplyChannel>(), version, this.InactivityTimeout);
        }
    }
}
