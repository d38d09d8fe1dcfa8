/*
 * Holds a server URL, an access token and a string parameter map as public fields.
 */
using System.Collections.Generic;

namespace briribex.tests {
	public class TestContext {
		public string server_url;
		public string access_token;
		public Dictionary<string, string> param;
	}
}
