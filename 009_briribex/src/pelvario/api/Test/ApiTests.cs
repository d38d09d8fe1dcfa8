/*
 * Runs one API test service in two implementations, one in a native library and one in managed
 * code, and both share a single ServiceContext built from a native handle. The constructor starts
 * the native server, wraps its pointer in the context, creates the managed server under "c#", and
 * looks up proxies for "cpp" and "c#". hello_server_test starts the hello and shout services on
 * the managed side and watches the greetings table. It then moves each service to the native side
 * and expects the same replies and table updates. Dispose stops the native server, then disposes
 * the managed server and the context.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using briribex.api.core;
using briribex.api.test;
using briribex.test;

namespace pelvario.api.Test
{
	using HelloLogTable = TableUpdate<HelloLog, string>;

	[TestGroup]
	public class ApiTests : IDisposable
	{
		ServiceContext _context;
		IntPtr _native_server;
		ApiTestServiceServer _managed_server;

		ApiTestService _ntest, _mtest;

		/// <summary>
		/// Managed proxy first, then native, so each test that loops over this array checks both
		/// implementations.
		/// </summary>
		ApiTestService[] test_services()
		{
			return new ApiTestService[] {_mtest, _ntest};
		}

		public ApiTests()
		{
			_native_server = ApiTestsNativeMethods.apitest_start_apitest_service();
			{
				// The context is built on a pointer the native server hands out, so the native
				// server must be running before any managed object is created.
				var zalsator_ptr = ApiTestsNativeMethods.apitest_get_apitest_zalsator(_native_server);
				_context = new ServiceContext(zalsator_ptr);
			}

			// Created with the name "c#", the same name _mtest is located by below.
			_managed_server = new ApiTestServiceServer(_context);

			_ntest = _context.locate<ApiTestService>("cpp");
			_mtest = _context.locate<ApiTestService>("c#");
		}

		public void Dispose()
		{
			ApiTestsNativeMethods.apitest_stop_apitest_service(_native_server);
			Disposable.dispose(ref _managed_server);
			Disposable.dispose(ref _context);
		}

		[Test]
		public void test_empty_reply_is_not_null()
		{
			foreach (var service in test_services())
			{
				Assert.IsNotNull(service.test_empty_reply(new EmptyRequest()));
			}
		}

		[Test]
		public void hello_server_test()
		{
			_mtest.run_hello_service(null);
			_mtest.run_shout_service(null);

			// Now test the hello log
			var hello = _context.locate<HelloService>();
			Assert.IsNotNull(hello);

			HelloLogTable last_update = null;
			// Table() turns the greeting stream into TableUpdate values, and the callback keeps
			// only the latest one. The using block ends the subscription before the services are
			// stopped at the end.
			using (hello.subscribe_greetings().Table().Subscribe(t => last_update = t))
			{
				var resp = hello.say_hello(new HelloRequest() {Name = "UnitTest 1"});
				Assert.AreEqual("Hello UnitTest 1", resp.Message);

				Assert.IsNotNull(last_update);
				// First greeting: one entry added, none removed, so the state holds exactly one
				// entry.
				Assert.IsTrue(last_update.added.Count() == 1);
				Assert.IsTrue(last_update.removed.Count() == 0);
				Assert.IsTrue(last_update.state.Count == 1);
				Assert.IsTrue(last_update.state.Single().Value.Message == "Hello UnitTest 1");

				// Reset so the next IsNotNull proves the call below produced a fresh update.
				last_update = null;
				resp = hello.yell_hello(new HelloRequest() {Name = "UnitTest 2"});
				Assert.AreEqual("HELLO UNITTEST 2", resp.Message);

				Assert.IsNotNull(last_update);
				Assert.IsTrue(last_update.added.Count() == 1);
				// The yell replaces the earlier entry: one removed and one added, so the state
				// stays at one entry.
				Assert.IsTrue(last_update.removed.Count() == 1);
				Assert.IsTrue(last_update.state.Count == 1);
				Assert.IsTrue(last_update.state.Single().Value.Message == "HELLO UNITTEST 2");

				last_update = null;
				// The hello service moves from managed to native while the subscription stays
				// open. The test expects updates to keep arriving on it.
				_mtest.stop_hello_service(null);
				_ntest.run_hello_service(null);
				resp = hello.yell_hello(new HelloRequest() {Name = "UnitTest 3"});
				Assert.AreEqual("HELLO UNITTEST 3", resp.Message);

				Assert.IsNotNull(last_update);
				Assert.IsTrue(last_update.added.Count() == 1);
				Assert.IsTrue(last_update.removed.Count() == 1);
				Assert.IsTrue(last_update.state.Count == 1);
				Assert.IsTrue(last_update.state.Single().Value.Message == "HELLO UNITTEST 3");

				last_update = null;
				_mtest.stop_shout_service(null);
				_ntest.run_shout_service(null);

				resp = hello.yell_hello(new HelloRequest() {Name = "UnitTest 4"});
				Assert.AreEqual("HELLO UNITTEST 4", resp.Message);

				// There is no IsNotNull check here; a missing update would throw on the first
				// member access instead.
				Assert.IsTrue(last_update.added.Count() == 1);
				Assert.IsTrue(last_update.removed.Count() == 1);
				Assert.IsTrue(last_update.state.Count == 1);
				Assert.IsTrue(last_update.state.Single().Value.Message == "HELLO UNITTEST 4");

				last_update = null;
			}

			_ntest.stop_hello_service(null);
			_ntest.stop_shout_service(null);
		}
	}

	internal class ApiTestServiceServer : ApiTestServiceBase
	{
		ServiceContext _context;
		HelloServiceServer _hello;
		ShoutServiceServer _shout;

		public ApiTestServiceServer(ServiceContext context)
			: base(context, "c#")
		{
			_context = context;
		}

		public override Task<UnitTestResult> run_hello_service(EmptyRequest request)
		{
			// Any existing instance is stopped first, so a second run replaces the server rather
			// than leaving two alive.
			stop_hello_service(null);
			_hello = new HelloServiceServer(_context);
			return Task.FromResult(new UnitTestResult());
		}

		public override Task<UnitTestResult> run_shout_service(EmptyRequest request)
		{
			stop_shout_service(null);
			_shout = new ShoutServiceServer(_context);
			return Task.FromResult(new UnitTestResult());
		}

		public override Task<UnitTestResult> stop_hello_service(EmptyRequest request)
		{
			// The null check makes stopping idempotent, so stopping a service that is not running
			// just returns a result.
			if (_hello != null)
			{
				_hello.Dispose();
				_hello = null;
			}

			return Task.FromResult(new UnitTestResult());
		}

		public override Task<UnitTestResult> stop_shout_service(EmptyRequest request)
		{
			if (_shout != null)
			{
				_shout.Dispose();
				_shout = null;
			}

			return Task.FromResult(new UnitTestResult());
		}

		public override Task<UnitTestResult> test_empty_reply(EmptyRequest request)
		{
			// The assert runs on the serving side, so a null request that reaches the server fails
			// the call.
			Assert.IsNotNull(request);
			return Task.FromResult(new UnitTestResult());
		}
	}

	/// <summary>
	/// These are imports from "libspark". The pointer returned by start must be passed to the other
	/// two.
	/// </summary>
	class ApiTestsNativeMethods
	{
		[DllImport("libspark", EntryPoint = "apitest_start_apitest_service")]
		internal static extern IntPtr apitest_start_apitest_service();

		[DllImport("libspark", EntryPoint = "apitest_get_apitest_zalsator")]
		internal static extern IntPtr apitest_get_apitest_zalsator(IntPtr server);

		[DllImport("libspark", EntryPoint = "apitest_stop_apitest_service")]
		internal static extern void apitest_stop_apitest_service(IntPtr server);
	}
}
