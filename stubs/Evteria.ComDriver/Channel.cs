// Stand-in for the controller's communication library (Evteria.ComDriver): the communication channel.
namespace Evteria.ComDriver
{
	public abstract partial class Channel
	{
		public bool Connected { get; protected set; }

		public virtual void Disconnect()
		{
			Connected = false;
		}
	}
}
