// Stand-in for the controller's communication library (Evteria.ComDriver): the serial, calling Ethernet
// and listening Ethernet channels, the factory that opens them, the channel settings and the driver's
// exception. No channel opens a port or a socket: an open channel is served by the stand-in controller
// (PLC and SD), and a listener has that controller call in as soon as it listens.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using Evteria.ComDriver.CommunicationLayers;

namespace Evteria.ComDriver.CommunicationLayers
{
	public enum BaudRate { BR300, BR600, BR1200, BR2400, BR4800, BR9600, BR19200, BR38400, BR57600, BR115200 }

	public enum DataBits { DB7, DB8 }

	public enum EthProtocol { TCP, UDP }
}

namespace Evteria.ComDriver
{
	public partial class Serial : Channel
	{
		public string PortName { get; set; } = "COM1";
		public BaudRate BaudRate { get; set; } = BaudRate.BR115200;
		public DataBits DataBits { get; set; } = DataBits.DB8;
		public Parity Parity { get; set; } = Parity.None;
		public StopBits StopBits { get; set; } = StopBits.One;

		internal override bool SameLink(Channel other)
		{
			return other is Serial && ((Serial)other).PortName == PortName;
		}
	}

	public partial class Ethernet : Channel
	{
		public EthProtocol Protocol { get; set; } = EthProtocol.TCP;
		public string RemoteIP { get; set; } = "127.0.0.1";
		public int RemotePort { get; set; } = 20256;

		internal override bool SameLink(Channel other)
		{
			Ethernet eth = other as Ethernet;
			return eth != null && eth.Protocol == Protocol && eth.RemoteIP == RemoteIP && eth.RemotePort == RemotePort;
		}
	}

	public partial class EthernetListener : Channel
	{
		public enum ConnectionStatus { Disconnected, Listening, Connected }

		public delegate void ListenerConnectionAcceptedDelegate(PLC plc);
		public delegate void ListenerConnectionClosedDelegate(EthernetListener ethernetListener);
		public delegate void ListenerConnectionStatusChangedDelegate(ConnectionStatus connectionStatus);

		public event ListenerConnectionAcceptedDelegate OnListenerConnectionAccepted;
		/// <summary>Raised when the remote controller closes its connection; the stand-in controller never does.</summary>
		public event ListenerConnectionClosedDelegate OnListenerConnectionClosed;
		public event ListenerConnectionStatusChangedDelegate OnListenerConnectionStatusChanged;

		public int LocalPort { get; set; } = 20256;
		public ConnectionStatus Status { get; private set; }

		/// <summary>The controller that called in, once one has.</summary>
		internal PLC AcceptedPlc { get; private set; }

		internal override bool SameLink(Channel other)
		{
			return other is EthernetListener && ((EthernetListener)other).LocalPort == LocalPort;
		}

		internal override bool IsOpen { get { return Status != ConnectionStatus.Disconnected; } }

		/// <summary>Starts listening; the stand-in controller then calls in from another thread.</summary>
		internal void Listen()
		{
			if (Status != ConnectionStatus.Disconnected)
				return;
			setStatus(ConnectionStatus.Listening);
			ThreadPool.QueueUserWorkItem(delegate
			{
				lock (this)
				{
					if (Status != ConnectionStatus.Listening)
						return;
					AcceptedPlc = new PLC { PLCChannel = this };
					Connected = true;
				}
				setStatus(ConnectionStatus.Connected);
				if (OnListenerConnectionAccepted != null) OnListenerConnectionAccepted(AcceptedPlc);
			});
		}

		public override void Disconnect()
		{
			lock (this)
			{
				base.Disconnect();
				AcceptedPlc = null;
			}
			if (Status != ConnectionStatus.Disconnected)
				setStatus(ConnectionStatus.Disconnected);
		}

		private void setStatus(ConnectionStatus status)
		{
			Status = status;
			if (OnListenerConnectionStatusChanged != null) OnListenerConnectionStatusChanged(status);
		}
	}

	public abstract partial class Channel
	{
		/// <summary>True when both channels name the same port or remote end.</summary>
		internal abstract bool SameLink(Channel other);

		internal virtual bool IsOpen { get { return Connected; } }

		internal void Open()
		{
			Connected = true;
		}
	}

	public class PlcComConfig
	{
		public Channel Channel { get; set; }
		public int UnitID { get; set; }
		public string PlcName { get; set; }
	}

	public class ComDriveExceptions : Exception
	{
		public enum ComDriveException { OpenPortFailed, NotConnected, RequestAborted, FileError }

		public ComDriveException ErrorCode { get; private set; }

		public ComDriveExceptions(string message, ComDriveException errorCode) : base(message)
		{
			ErrorCode = errorCode;
		}
	}

	public static partial class PLCFactory
	{
		/// <summary>The channels open now: one per port or remote end.</summary>
		private static readonly List<Channel> s_OpenChannels = new List<Channel>();

		/// <summary>The listener open on localPort, or null.</summary>
		public static EthernetListener GetChannel(int localPort)
		{
			return GetChannel(new EthernetListener { LocalPort = localPort }) as EthernetListener;
		}

		/// <summary>The open channel on the same port or remote end as channel, or null.</summary>
		public static Channel GetChannel(Channel channel)
		{
			lock (s_OpenChannels)
			{
				s_OpenChannels.RemoveAll(c => !c.IsOpen);
				return s_OpenChannels.Find(c => c.SameLink(channel));
			}
		}

		/// <summary>Has listener listen for a controller calling in; returns the controller that already has, or null.</summary>
		public static PLC GetPLC(EthernetListener listener)
		{
			EthernetListener open = GetChannel(listener.LocalPort);
			if (open == null)
			{
				open = listener;
				lock (s_OpenChannels) s_OpenChannels.Add(open);
			}
			open.Listen();
			return open.AcceptedPlc;
		}

		/// <summary>
		/// Opens the configured channel and returns the controller on it. For a listener, the controller
		/// is the one that called in on its port.
		/// </summary>
		public static PLC GetPLC(PlcComConfig config)
		{
			PLC plc;
			if (config.Channel is EthernetListener)
			{
				EthernetListener open = GetChannel(((EthernetListener)config.Channel).LocalPort);
				if (open == null || open.AcceptedPlc == null)
					throw new ComDriveExceptions("No PLC is connected on port " + ((EthernetListener)config.Channel).LocalPort, ComDriveExceptions.ComDriveException.NotConnected);
				plc = open.AcceptedPlc;
			}
			else
			{
				if (GetChannel(config.Channel) != null)
					throw new ComDriveExceptions("The channel is already open", ComDriveExceptions.ComDriveException.OpenPortFailed);
				config.Channel.Open();
				lock (s_OpenChannels) s_OpenChannels.Add(config.Channel);
				plc = new PLC { PLCChannel = config.Channel };
			}
			plc.UnitId = config.UnitID;
			plc.PlcName = config.PlcName;
			return plc;
		}
	}
}
