/*
 * Prepares a running server and a logged-in test user for each system test. The constructor may
 * kill an old sparkd, wipe its data folders and start a new one. It then opens a ServiceContext,
 * locates the admin, order and market data services, and waits for the system to be ready. Next it
 * creates a test user and account, logs in, waits for the order service, and reads the account and
 * user ids back from the admin service. Each step asserts success before the next one runs.
 * Dispose, or the finalizer, kills any server process this object started.
 */
using System.Diagnostics;
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Collections.Generic;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using briribex.api.md;
using briribex.api.admin;
using briribex.tests.utils;
using System.Linq;

namespace briribex.tests {
    /// <summary>
    /// base class for system tests
    /// </summary>
    /// <remarks>
    /// system tests should derive from this class.
    /// what this class offers is some infrastructure for setting up the system tests.
    /// the current convention is that the server is clean and does not have any orders,
    /// instruments, users, mds, etc.
    ///
    /// some supporting functions exist. the class holds a list of all the services you may locate.
    /// upon disposal it disposes all the services.
    /// </remarks>
    public abstract class SystemTestBase : IDisposable {
        // resources
        protected (string Account, uint Id) _test_account;
        protected string _test_password;
        /// <summary>
        /// The name comes from the constructor argument. The id is first taken from the creation
        /// response and then replaced by a lookup by name.
        /// </summary>
        protected (string User, uint Id) _test_user;

        protected ServiceContext _context;
        protected AdminService _admin_service;
        protected OrderService _order_service;
        protected MarketDataService _md_service;

        /// <summary>
        /// Holds the three services and the context; Dispose(true) disposes them only on Windows.
        /// </summary>
        protected List<IDisposable> _resources;
        /// <summary>
        /// Set only when this object started the server, so the Ctrl-C handler and Dispose do
        /// nothing to a process they did not launch.
        /// </summary>
        protected Process _sparkd;

        /// <summary>
        /// Set to ("ES", "CL", "ZN") in the constructor.
        /// </summary>
        public (string f, string c, string s) test_symbols;

        private void delete_dir(string dir) {
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }

        private void delete_file(string file) {
            if (File.Exists(file))
                File.Delete(file);
        }

        /// <summary>
        /// Uses /sparkdata when it exists, otherwise sparkdata under the user profile.
        /// Directory.GetDirectories throws if data/databases is missing below that root.
        /// </summary>
        private void delete_dbs_linux() {
            string dir = "/sparkdata";
            if (!Directory.Exists(dir)) 
                dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "sparkdata");

            string rt = dir + "/data/databases";
            string[] mds_to_keep = {};

            string[] sqlite_files_to_keep = {
                "QUAREVIASymbols", "QUAREVIAFills"
            };

            // Because mds_to_keep is empty, every subdirectory of data/databases is deleted.
            foreach (string db_dir in Directory.GetDirectories(rt))
                if (!mds_to_keep.Contains(Path.GetDirectoryName(db_dir)))
                    delete_dir(db_dir);

            // Files are matched by name without extension, so only QUAREVIASymbols and QUAREVIAFills
            // survive, whatever their extension.
            foreach (string db_file in Directory.GetFiles(rt))
                if (!sqlite_files_to_keep.Contains(Path.GetFileNameWithoutExtension(db_file)))
                    delete_file(db_file);

            // delete drop copies - these are only used on sim
            delete_dir(dir + "/data/exchange_sim/");
            delete_dir(dir + "/data/jetfix/");
        }

        /// <summary>
        /// Starts a server only if the attribute's ShouldStartServer is set, the test type is not
        /// Robot, and remove_config_arg left the command line the same length. A test class without
        /// a TestGroupAttribute fails the first assert.
        /// </summary>
        private void setup_server_linux() {
            TestGroupAttribute tg = GetType().GetCustomAttribute<TestGroupAttribute>();
            Log.assert(tg != null, "System tests should have a TestGroupAttribute with (TestType = System|Robot)");
            
            bool start_server = tg.ShouldStartServer;

            if (tg.TestType == TestType.Robot)
                start_server = false;
                
            string[] args = System.Environment.GetCommandLineArgs();
            var arguments = BRIRIBEX.remove_config_arg(args);
            if (args.Length > arguments.Count())
                start_server = false;
            
            if (start_server) {
                Log.assert(Environment.OSVersion.Platform != PlatformID.Win32NT, "run system tests on linux please");
                Log.assert(tg.TestType == TestType.System || tg.TestType == TestType.Robot,
                    "System tests should have a TestGroupAttribute with (TestType = System)");
                
                // Kills each process named "main" whose main module is sparkd, waiting up to 30 s
                // for each one. This happens before the databases are deleted so a running server
                // does not hold those files.
                foreach (var process in System.Diagnostics.Process.GetProcessesByName("main")) {
                    if (process.MainModule != null && process.MainModule.ModuleName == "sparkd") {
                        Console.WriteLine("Killing sparkd.");
                        process.Kill();
                        process.WaitForExit(30000);
                    }
                }

                delete_dbs_linux();

                Log.Testing.info("Starting sparkd with configServer " + tg.ConfigPath);                
                // Runs "sparkd run", adding "-ConfigServer <path>" when the attribute gives a
                // config path.
                _sparkd = new Process {
                    StartInfo = {
                        FileName = "sparkd",
                        Arguments = String.IsNullOrEmpty(tg.ConfigPath) ? "run" : $"run -ConfigServer {tg.ConfigPath}",
                        UseShellExecute = true
                    }
                };
                _sparkd.Start();
            }
        }

        private void setup_server() {
            setup_server_linux();
        }

        /// <summary>
        /// Fills in the user name, user id, account name and account id from the creation response,
        /// and asserts that the returned user name matches. It then logs in through the shared
        /// context, so the services located from it act as this user.
        /// </summary>
        private async Task<LoginResult> create_test_user_and_login(string user, string password) {
            Log.Testing.info("Creating test user with login " + user);
            // 04.01.18
            // according to spark2, username cannot be the
            // same as account name.
            _test_user.Item1 = user;
            UserCreateAPIArgument create_user_arg = new UserCreateAPIArgument {
                Name = user,
                Password = password,
                ParentGroupId = 1
            };

            var response = await _admin_service.create_test_user_and_account_async(create_user_arg);
            Log.assert(response.success, "couldn't create test user " + response.error_message);

            _test_user.Item2 = response.value.TestUserId;
            _test_account.Item2 = response.value.TestAccountId;
            _test_account.Item1 = response.value.TestAccountName;

            Log.assert(_test_user.Item1.Equals(response.value.TestUserName), "test user names unequal");

            LoginResult login_result = await _context.login(user, password);
            Assert.IsTrue(login_result.success, login_result.reason);


            return login_result;
        }

        /// <summary>
        /// Uses the default credentials testuser / testuser123.
        /// </summary>
        protected SystemTestBase() : this("testuser", "testuser123") {
        }

        /// <summary>
        /// Registers the Ctrl-C handler first, so an interrupt during the long waits below still
        /// exits the process.
        /// </summary>
        protected SystemTestBase(string user, string password) {
            Console.CancelKeyPress += SIGINTHandler;

            Log.Testing.info("Setting up server.");

            setup_server();

            _context = new ServiceContext();
            _admin_service = _context.locate<AdminService>("");
            _order_service = _context.locate<OrderService>("");
            _md_service = _context.locate<MarketDataService>("");

            test_symbols = ("ES", "CL", "ZN");

            _resources = new List<IDisposable> {
                _order_service,
                _md_service,
                _admin_service,
                _context
            };

            // Waits for system readiness for at most 5 minutes, then for user creation and login
            // for at most 5 minutes. Timing out on either fails the matching assert.
            bool wait_for_system_ready = TestUtils.wait_for_system_ready(
                _md_service, _admin_service, _test_user, _test_account).Wait(TimeSpan.FromMinutes(5));
            Assert.IsTrue(wait_for_system_ready, "");

            bool login_done = create_test_user_and_login(user, password).Wait(TimeSpan.FromMinutes(5));
            Assert.IsTrue(login_done, "");

            // The 4 minute limit is passed to the helper, so the plain Wait() relies on that
            // helper to finish.
            Task<bool> wait_for_orders_service_ready = TestUtils.wait_for_orders_service_ready(_md_service, _order_service,
                TimeSpan.FromMinutes(4), _test_user, _test_account);
            wait_for_orders_service_ready.Wait();

            Log.Testing.info("Order Service Ready: " + wait_for_orders_service_ready.Result);
            Assert.IsTrue(wait_for_orders_service_ready.Result, "System is not ready");

            Log.Testing.info("Getting account data from admin service.");

            var account_data = AdminUtilities.get_account_data(_admin_service, _test_account.Item1);
            account_data.Wait(3000);
            Assert.IsTrue(account_data.Result.HasValue);
            _test_account.Item2 = account_data.Result.Value.Id;

            Log.Testing.info("Getting user data from admin service.");

            var user_data = AdminUtilities.get_user_data(_admin_service, _test_user.Item1);
            user_data.Wait(3000);
            Assert.IsTrue(user_data.Result.HasValue);
            _test_user.Item2 = user_data.Result.Value.Id;
        }

        /// <summary>
        /// Runs Dispose(false): the services are left alone, but a sparkd this object started is
        /// still killed.
        /// </summary>
        ~SystemTestBase() {
            Dispose(false);
        }

        /// <summary>
        /// a convenience function for waiting for readiness of system tests.
        /// a derived class should call that in the test constructor only if the functionality
        /// it needs has been loaded successfully.
        /// </summary>
        /// <returns>the returned task completes as soon as the services are ready</returns>
        public async Task<bool> wait_until_ready() {
            // Returns only the success flag of the order service's readiness reply.
            return (await _order_service.wait_until_ready_async(new VoidMessage())).success;
        }

        /// <summary>
        /// Waits with no time limit for a started sparkd to exit, then ends the whole process with
        /// exit code 1.
        /// </summary>
        protected void SIGINTHandler(object sender, ConsoleCancelEventArgs args) {
            _sparkd?.WaitForExit();
            Environment.Exit(1);
        }

        protected bool disposed = false;

        /// <summary>
        /// The disposed flag makes a second call do nothing, so sparkd is killed at most once.
        /// After Kill, the process gets up to 30 s to exit.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            Log.Testing.info($"Disposing SystemTestBase with disposing={disposing}");
            if (!this.disposed) {
                if (disposing && Environment.OSVersion.Platform == PlatformID.Win32NT) //Windows only
                    pelvario.Disposable.dispose(_resources);

                _sparkd?.Kill();
                _sparkd?.WaitForExit(30000);
                
                this.disposed = true;
            }
        }

        public virtual void Dispose() {
            // Suppresses the finalizer so it does not run Dispose(false) again after explicit
            // disposal.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Passes when the base constructor completes and the order service then reports ready, using
    /// the NoSimMD config.
    /// </summary>
    [TestGroup(TestType = TestType.System, ConfigPath="data_files/test_conf/NoSimMD.conf")]
    public class TestSystemTests : SystemTestBase {
        [TestAttribute(Timeout=25)]
        public async Task test_tests() {
            // the constructor is executed and 
            // therefore trivially if the object exists
            // the test is successful.
            Assert.IsTrue(await wait_until_ready(), "if you got here, all of the system tests setup worked");
        }
    }
}
