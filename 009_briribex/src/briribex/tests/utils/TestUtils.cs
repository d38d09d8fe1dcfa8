/*
 * Helpers for integration tests: shuffling lists, comparing prices within a fraction of a tick,
 * finding tick sizes in a variable tick table, and awaiting service tasks with a timeout. The
 * timeout extension races a task against a delay and returns the default value when the delay
 * wins. await_with_timeout passes that value through, so callers that get a nullable result read
 * null as a timeout. wait_for_system_ready uses these waits for the market data service and then
 * the admin service, within one shared time budget, and asserts that each one is ready.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;
using briribex.api;
using briribex.api.orderman;
using briribex.api.core;
using briribex.api.md;
using briribex.api.admin;
using briribex.collections;
using briribex.test;
using briribex.history;

namespace briribex.tests.utils
{
    public static class TestUtils
    {
        /// <summary>
        /// Builds a random permutation by repeatedly removing a random remaining index, so each
        /// element appears exactly once. It takes no seed, so an order cannot be replayed.
        /// </summary>
        public static List<T> randomize_values<T>(IReadOnlyList<T> input)
        {
            List<int> index_list = Enumerable.Range(0, input.Count).ToList();
            Random random = new Random();
            List<T> ret = new List<T>();

            while (index_list.Count > 0)
            {
                int index = random.Next(0, index_list.Count);

                int pos = index_list[index];
                index_list.RemoveAt(index);

                ret.Add(input[pos]);
            }

            return ret;
        }

        /// <summary>
        /// Shuffles keys and values separately, then pairs them through factory(value, key). Each
        /// output item therefore gets a random key and an unrelated random value, so (a,1),(b,2)
        /// may come back as (b,1),(a,2).
        /// </summary>
        public static List<T> randomize_values<TValue, TKey, T>(List<T> input, Func<T, TKey> get_key, Func<T, TValue> get_value, Func<TValue, TKey, T> factory)
        {
            List<TKey> keys = input.Select(get_key).ToList();
            keys.Shuffle();

            List<TValue> value = input.Select(get_value).ToList();
            value.Shuffle();

            List<T> new_list = new List<T>();
            for (int i = 0; i < input.Count; i++)
            {
                TKey key = keys[i];

                new_list.Add(factory(value[i], key));
            }

            return new_list;
        }


        /// <summary>
        /// Prices count as equal when they differ by less than a hundredth of a tick. With a tick
        /// of 0.25 the tolerance is 0.0025.
        /// </summary>
        public static bool test_price_equality(double price_1, double price_2, double tick_size) => Math.Abs(price_2 - price_1) < 0.01 * tick_size;

        /// <summary>
        /// Starts from the base Tick and takes the Tick of the last table entry, in table order,
        /// whose Bound is at or below price. For example, base 0.01 with entries (10, 0.05) and
        /// (100, 0.1) gives 0.05 for a price of 50.
        /// </summary>
        public static double ticksize(this ContractSpecificationImmutable spec, double price)
        {
            double ticksize = spec.Tick;
            foreach (VariableTickEntryImmutable tick_entry in spec.VariableTickTable)
            {
                if (price >= tick_entry.Bound)
                    ticksize = tick_entry.Tick;
            }

            return ticksize;
        }

        /// <summary>A null sequence (a timed-out wait's result) reads as empty.</summary>
        public static IEnumerable<T> or_empty<T>(this IEnumerable<T> src) => src ?? Enumerable.Empty<T>();

        /// <summary>
        /// Holds a task's value together with how long the wait took. On timeout, result is
        /// default(T) and wait_duration is the full timeout.
        /// </summary>
        public struct TimeoutResult<T>
        {
            public readonly TimeSpan wait_duration;
            public readonly T result;
            public TimeoutResult(T result, TimeSpan ts)
            {
                this.wait_duration = ts;
                this.result = result;
            }
        }

        public static async Task<TimeoutResult<T>> timeout<T>(this Task<T> task, TimeSpan timeout)
        {
            var sw = new Stopwatch();
            sw.Start();
            Task timeout_task = Task.Delay(timeout);
            // Whichever task finishes first decides the result. If task wins it is already
            // complete, so reading Result does not block, and a faulted task rethrows here as
            // AggregateException.
            return await Task.WhenAny(new[] { task, timeout_task }) == timeout_task ?
                new TimeoutResult<T>(default(T), timeout) : 
                new TimeoutResult<T>(task.Result, sw.Elapsed);
        }

        /// <summary>
        /// Returns default(T) on timeout, so for the nullable Result types used below, null means
        /// the wait ran out.
        /// </summary>
        public static async Task<T> await_with_timeout<T>(Task<T> task, TimeSpan timeout) => (await task.timeout(timeout)).result;

        public static async Task wait_for_system_ready(MarketDataService md_service, AdminService admin_service, (string, uint) user, (string, uint) account, TimeSpan? timeout = null)
        {
            if (!timeout.HasValue)
                timeout = TimeSpan.FromMinutes(5);

            Console.WriteLine("Please Wait... this is going to take some time...");
            // Task.Delay with an int takes milliseconds, so this pauses 180 ms.
            await Task.Delay(180);

            Stopwatch sw = new Stopwatch();
            sw.Start();
            // Each wait is given what is left of the overall timeout, so both services share one
            // budget.
            var md_service_ready = await wait_for_md_service_ready(md_service, timeout.Value.Subtract(sw.Elapsed));
#pragma warning disable CS0618 // Type or member is obsolete
            Console.WriteLine($"MD Service Ready: {md_service_ready}");
            Assert.IsTrue(md_service_ready, "System is not ready");

            var admin_service_ready = await wait_for_admin_service_ready(admin_service, timeout.Value.Subtract(sw.Elapsed));
            Console.WriteLine($"Admin Service Ready: {admin_service_ready}");
            Assert.IsTrue(admin_service_ready, "System is not ready");
#pragma warning restore CS0618 // Type or member is obsolete
            Console.WriteLine($"System Ready after: {sw.Elapsed.TotalSeconds} seconds");
        }

        public static async Task<bool> wait_for_orders_service_ready(MarketDataService md_service, OrderService order_service, TimeSpan timeout, (string, uint) user, (string, uint) account)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            // Ready means the call succeeded and its ErrorCode is OrderError.Ok. An unsuccessful
            // Result fails the assertion instead of returning false.
            Result<Response> response = await order_service.wait_until_ready_async(new VoidMessage());
            Assert.IsTrue(response.success, "No response from OrderService");
            return response.value.ErrorCode == OrderError.Ok;
#pragma warning restore CS0618 // Type or member is obsolete
        }

        public static async Task<bool> wait_for_admin_service_ready(AdminService admin_service, TimeSpan timeout)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // The loop calls get_admin_data_async again only after a timed-out attempt. Each
            // attempt may itself wait the whole timeout, so the loop can run past timeout by up to
            // one more attempt.
            Result<AdminData>? response = null;
            // connect until we get an admin data message
            while (response == null && sw.Elapsed < timeout)
            {
                // this tells us that md service is ready &  ICS service is ready and has responded.
                Console.WriteLine("Waiting for admin service...");
                response = await await_with_timeout(admin_service.get_admin_data_async(new VoidMessage()), timeout);
            }
            return response != null;
        }

        public static async Task<bool> wait_for_md_service_ready(MarketDataService md_service, TimeSpan timeout)
        {
            // Makes a single attempt, and the response is null when get_md_async does not finish
            // within timeout.
            Result<MDResponse>? response = await await_with_timeout(md_service.get_md_async(new MDRequest()), timeout);
            Console.Write(response);
            return response != null;
        }
    }
}
