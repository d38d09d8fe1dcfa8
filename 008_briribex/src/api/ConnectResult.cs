/*
 * Holds a connection attempt's outcome: status, reason, and optional server version string and
 * major/minor numbers, which default to empty and zero.
 */
namespace briribex.api {
	public class ConnectResult
	{
		public enum Status { Success, ConnectionFailure, AccessDenied, BadUser };

		public Status status { get; }
		/// <summary>
		/// True only for Success; ConnectionFailure, AccessDenied and BadUser all read false.
		/// </summary>
		public bool success { get { return status == Status.Success; } }
		public string reason { get; }
		public string server_version { get; }
		public uint server_major { get; }
		public uint server_minor { get; }

		public ConnectResult(Status status, string reason, string server_version = "", uint server_major = 0, uint server_minor = 0) {
			this.reason = reason;
			this.status = status;
			this.server_version = server_version;
			this.server_major = server_major;
			this.server_minor = server_minor;
		}
	}

}
