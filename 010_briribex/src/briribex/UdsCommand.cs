/*
 * Builds a SecurityDefinitionRequest for a user-defined spread from command-line options,
 * interactive prompts or a JSON test file, and sends it through the order service. Both entry
 * points log in, look up the account id by name in the admin data, and resolve each leg's security
 * through Utils.ResolveSecurity against the market-data service. They then call the shared private
 * Run, which normalises leg sides and quantities before create_uds. Run returns 0 on success, 1 on
 * a rejected request and -1 when no response arrives; RunJson compares that outcome with the
 * file's expected success flag, and any uncaught exception becomes an error message and -1.
 */
using System;
using System.Linq;
using System.IO;
using briribex.api;
using briribex.api.cmd;
using briribex.api.md;
using briribex.api.orderman;
using briribex.api.admin;
using briribex.api.core;
using pelvario.config;
using briribex.test;
using Google.Protobuf;
using CommandLine;

namespace briribex
{
    public static class UdsCommand
    {
        /// <summary>
        /// Returns -1 on a failed logon, a declined production prompt, an unknown account,
        /// mismatched leg option counts, unparsable input or an unresolved security; otherwise it
        /// returns the result of the shared Run.
        /// </summary>
        public static int Run(UdsCommandOptions o)
        {
            try
            {
                var ctx = new ServiceContext();
                if (!Logon.DoLogon(ctx, o.user))
                {
                    return -1;
                }

                // The deployment type is compared with PROD case-insensitively, and only an answer
                // of y, in either case, lets the command continue.
                if (Configuration.get<briribex.config.DeploymentType>().type.ToUpper() == "PROD")
                {
                    ConsoleEx.WriteLine("Running on production system, continue (y/n)?", ConsoleColor.Red);
                    if (Console.ReadLine().ToLower() != "y")
                        return -1;
                }

                // The admin data supplies the account list both for the prompt and for the lookup
                // from name to id.
                var admin = ctx.locate<AdminService>().get_admin_data(new VoidMessage());

                if (string.IsNullOrEmpty(o.account))
                {
                    ConsoleEx.Write($"Please enter account name ({string.Join(", ", admin.Accounts.Select(x => x.Name))}): ", ConsoleColor.Yellow);
                    o.account = Console.ReadLine();
                }

                // Names must match exactly; FirstOrDefault yields 0 when nothing matches, so an id
                // of 0 is treated as an invalid account.
                var acc_id = admin.Accounts
                        .Where(a => a.Name == o.account)
                        .Select(a => a.Id).FirstOrDefault();
                if (acc_id == 0)
                {
                    ConsoleEx.WriteLine($"Invalid account \"{o.account}\".", ConsoleColor.Red);
                    return -1;
                }

                var sdr = new SecurityDefinitionRequest();
                sdr.AccountId = acc_id;
                // The manual indicator is Yes unless the robot flag is set.
                sdr.ManualOrderIndicator = o.is_robot == false ? ManualOrderIndicator.Yes : ManualOrderIndicator.No;
                // Combo takes precedence over covered, and with neither flag the subtype is
                // Undefined.
                sdr.SubType = o.combo == true ? SecurityDefinitionRequest.Types.SubType.Combo : o.covered == true ? SecurityDefinitionRequest.Types.SubType.Covered : SecurityDefinitionRequest.Types.SubType.Undefined;

                if (!string.IsNullOrEmpty(o.memo))
                {
                    sdr.Memo = o.memo;
                }

                var md = ctx.locate<MarketDataService>();

                // The options are copied into lists so that interactive entry can append legs to
                // them.
                var securities = o.Securities.ToList();
                var quantities = o.Quantities.ToList();
                var prices = o.Prices.ToList();
                var deltas = o.Deltas.ToList();

                // When no --sec option is given, legs are collected interactively, and in that
                // case any --qty, --price or --delta option is an error.
                if (securities.Count() == 0)
                {
                    if (quantities.Count() != 0 || prices.Count() != 0 || deltas.Count() != 0)
                    {
                        ConsoleEx.WriteLine("--sec options is missing, while other leg options are present.", ConsoleColor.Red);
                        return -1;
                    }

                    // covered_count counts the option legs entered so far; price and delta are
                    // asked for only on future legs that come after at least one option.
                    int covered_count = 0;
                    while (true)
                    {
                        ConsoleEx.Write($"Please enter security description for leg #{securities.Count() + 1} (Press Enter to stop adding legs): ", ConsoleColor.Yellow);
                        string security_description = Console.ReadLine();
                        // An empty line ends leg entry, and the count checks below then run on
                        // whatever was collected.
                        if (security_description.Length == 0)
                            break;

                        // A description that does not resolve is not added, so the prompt repeats
                        // with the same leg number.
                        SecurityImmutable? sec = Utils.ResolveSecurity(md, security_description);
                        if (sec != null)
                        {
                            securities.Add(security_description);

                            ConsoleEx.Write($"Please enter quantity for leg #{securities.Count()} (positive for a buy, negative for a sell): ", ConsoleColor.Yellow);
                            try
                            {
                                quantities.Add(double.Parse(Console.ReadLine()));
                            }
                            catch (Exception ex)
                            {
                                ConsoleEx.WriteLine($"Failed to convert quantity to a numeric value: {ex.Message}", ConsoleColor.Red);
                                return -1;
                            }

                            switch (sec.Value.security_type())
                            {
                                case SecurityType.Option:
                                    {
                                        // An option leg gets a NaN placeholder in any price or
                                        // delta list already started, which keeps those lists
                                        // indexed in step with securities.
                                        ++covered_count;
                                        if (prices.Count() > 0)
                                            prices.Add(Double.NaN);
                                        if (deltas.Count() > 0)
                                            deltas.Add(Double.NaN);
                                    }
                                    break;
                                case SecurityType.Future:
                                    {
                                        // A future entered before any option gets no price or
                                        // delta, and continue moves straight on to prompting for
                                        // the next leg.
                                        if (covered_count == 0)
                                            continue;

                                        // On the first future that takes a price, the earlier legs
                                        // are back-filled with NaN. For example, with one option
                                        // followed by this future, securities holds 2, so one NaN
                                        // is added and the entered price lands at index 1.
                                        if (prices.Count() == 0)
                                            prices = System.Linq.Enumerable.Repeat(Double.NaN, securities.Count() - 1).ToList();

                                        if (deltas.Count() == 0)
                                            deltas = System.Linq.Enumerable.Repeat(Double.NaN, securities.Count() - 1).ToList();

                                        ConsoleEx.Write($"Please enter price for leg #{securities.Count()}: ", ConsoleColor.Yellow);
                                        try
                                        {
                                            prices.Add(double.Parse(Console.ReadLine()));
                                        }
                                        catch (Exception ex)
                                        {
                                            ConsoleEx.WriteLine($"Failed to convert price to a numeric value: {ex.Message}", ConsoleColor.Red);
                                            return -1;
                                        }

                                        ConsoleEx.Write($"Please enter delta for leg #{securities.Count()}: ", ConsoleColor.Yellow);
                                        try
                                        {
                                            deltas.Add(double.Parse(Console.ReadLine()));
                                        }
                                        catch (Exception ex)
                                        {
                                            ConsoleEx.WriteLine($"Failed to convert delta to a numeric value: {ex.Message}", ConsoleColor.Red);
                                            return -1;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }

                // Quantities must match the securities one to one. Prices and deltas may be left
                // out entirely, but if they are present they must match as well, with NaN marking
                // legs that have no value.
                if (quantities.Count() != securities.Count())
                {
                    ConsoleEx.WriteLine($"The number of --qty options {quantities.Count()} shall be equal to the number of --sec options {securities.Count()}.", ConsoleColor.Red);
                    return -1;
                }

                if (prices.Count() != 0 && prices.Count() != securities.Count())
                {
                    ConsoleEx.WriteLine($"The number of --price options {prices.Count()} shall be equal to the number of --sec options {securities.Count()}. Use NaN for non-futures legs.", ConsoleColor.Red);
                    return -1;
                }

                if (deltas.Count() != 0 && deltas.Count() != securities.Count())
                {
                    ConsoleEx.WriteLine($"The number of --delta options {deltas.Count()} shall be equal to the number of --sec options {securities.Count()}. Use NaN for non-futures legs.", ConsoleColor.Red);
                    return -1;
                }

                for (int i = 0; i < securities.Count(); ++i)
                {
                    // Each security is resolved here, including command-line legs that were never
                    // resolved earlier; a failure returns -1.
                    SecurityImmutable? sec = Utils.ResolveSecurity(md, securities[i]);
                    if (sec == null)
                        return -1;

                    // The sign of the quantity gives the side: -2 becomes a Sell leg of quantity
                    // 2, while 0 becomes a Buy leg of quantity 0.
                    ContractLeg leg = new ContractLeg
                    {
                        Security = sec.Value.CloneToMutable(),
                        Quantity = Math.Abs(quantities[i]),
                        Side = quantities[i] < 0 ? Side.Sell : Side.Buy,
                    };

                    // A NaN entry leaves Price or LegDelta unset on the leg.
                    if (prices.Count() > 0 && !double.IsNaN(prices[i]))
                        leg.Price = prices[i];

                    if (deltas.Count() > 0 && !double.IsNaN(deltas[i]))
                        leg.LegDelta = deltas[i];

                    sdr.Legs.Add(leg);
                }

                // Hands the filled request to the shared sender, whose return code becomes the
                // exit code.
                return Run(ctx, sdr);
            }
            catch (Exception ex)
            {
                ConsoleEx.WriteLine($"Error creating a UDS: {ex}.", ConsoleColor.Red);
                return -1;
            }
        }

        /// <summary>
        /// Reads a UdsTest JSON file, builds the request from its combo or covered section and
        /// sends it. Returns 0 when the outcome matches test.Success and -1 otherwise; a missing
        /// file or an unparsable one also returns -1.
        /// </summary>
        public static int RunJson(UdsCommandOptionsJson o)
        {
            try
            {
                if (File.Exists(o.json))
                {
                    var reader = File.OpenText(o.json);

                    // Parses the file into the UdsTest message with Google.Protobuf's JsonParser;
                    // an InvalidProtocolBufferException raised here is reported by the dedicated
                    // catch below.
                    var test = JsonParser.Default.Parse<UdsTest>(reader);

                    ConsoleEx.WriteLine("\n" + test.Description, ConsoleColor.Yellow);

                    var ctx = new ServiceContext();
                    if (!Logon.DoLogon(ctx, test.User))
                    {
                        return -1;
                    }

                    {
                        var acc_id = ctx.locate<AdminService>().get_admin_data(new VoidMessage())
                             .Accounts.Where(a => a.Name == test.Account)
                             .Select(a => a.Id).FirstOrDefault();

                        if (acc_id == 0)
                        {
                            ConsoleEx.WriteLine($"Invalid account \"{test.Account}\".", ConsoleColor.Red);
                            return -1;
                        }

                        var md = ctx.locate<MarketDataService>();

                        var sdr = new SecurityDefinitionRequest();
                        sdr.AccountId = acc_id;
                        // Requests built from a JSON file are always marked as manual.
                        sdr.ManualOrderIndicator = ManualOrderIndicator.Yes;

                        // The UdsCase oneof chooses the leg layout, and a file with neither combo
                        // nor covered returns -1.
                        switch (test.UdsCase)
                        {
                            case UdsTest.UdsOneofCase.Combo:
                                {
                                    sdr.SubType = SecurityDefinitionRequest.Types.SubType.Combo;

                                    if (test.Combo.Legs.Count == 0)
                                    {
                                        ConsoleEx.WriteLine($"No legs specified.", ConsoleColor.Red);
                                        return -1;
                                    }

                                    foreach (var leg in test.Combo.Legs)
                                    {
                                        SecurityImmutable? sec = Utils.ResolveSecurity(md, leg.Security);
                                        if (sec == null)
                                        {
                                            ConsoleEx.WriteLine($"Failed to resolve \"{leg.Security}\".", ConsoleColor.Red);
                                            return -1;
                                        }

                                        // The sign of the integer quantity gives the side, so -3
                                        // becomes Sell 3; each leg carries only the resolved
                                        // security Id.
                                        Side side = leg.Quantity < 0 ? Side.Sell : Side.Buy;
                                        int qty = leg.Quantity < 0 ? -leg.Quantity : leg.Quantity;

                                        ContractLeg new_leg = new ContractLeg
                                        {
                                            Security = new Security { Id = sec.Value.Id },
                                            Quantity = qty,
                                            Side = side
                                        };

                                        sdr.Legs.Add(new_leg);
                                    }
                                }
                                break;
                            case UdsTest.UdsOneofCase.Covered:
                                {
                                    sdr.SubType = SecurityDefinitionRequest.Types.SubType.Covered;

                                    if (test.Covered.Legs.Count == 0)
                                    {
                                        ConsoleEx.WriteLine($"No legs specified.", ConsoleColor.Red);
                                        return -1;
                                    }

                                    {
                                        // The covered option becomes the first leg, bought with
                                        // quantity 1, ahead of the listed legs.
                                        SecurityImmutable? sec = Utils.ResolveSecurity(md, test.Covered.Option);
                                        if (sec == null)
                                        {
                                            ConsoleEx.WriteLine($"Failed to resolve \"{test.Covered.Option}\".", ConsoleColor.Red);
                                            return -1;
                                        }

                                        sdr.Legs.Add(new ContractLeg
                                        {
                                            Security = new Security { Id = sec.Value.Id },
                                            Quantity = 1.0,
                                            Side = Side.Buy,
                                        });
                                    }


                                    foreach (var leg in test.Covered.Legs)
                                    {
                                        SecurityImmutable? sec = Utils.ResolveSecurity(md, leg.Security);
                                        if (sec == null)
                                        {
                                            ConsoleEx.WriteLine($"Failed to resolve \"{leg.Security}\".", ConsoleColor.Red);
                                            return -1;
                                        }

                                        // The listed legs are sells that carry the file's price
                                        // and delta; Quantity is not set on them here.
                                        ContractLeg new_leg = new ContractLeg
                                        {
                                            Security = new Security { Id = sec.Value.Id },
                                            Price = leg.Price,
                                            LegDelta = leg.Delta,
                                            Side = Side.Sell
                                        };

                                        sdr.Legs.Add(new_leg);
                                    }
                                }
                                break;
                            case UdsTest.UdsOneofCase.None:
                            default:
                                {
                                    ConsoleEx.WriteLine($"\nTest case should contain 'combo' or 'covered' field.", ConsoleColor.Red);
                                    return -1;
                                }
                        }

                        int res = Run(ctx, sdr);
                        // The test passes when the outcome agrees with the expected flag: a res of
                        // 0 with Success true, or any nonzero res with Success false. The same
                        // condition sets the returned code.
                        if ((res == 0 && test.Success) || (res != 0 && !test.Success))
                        {
                            ConsoleEx.WriteLine("Test succeeded.", ConsoleColor.Green);
                        }
                        else
                        {
                            ConsoleEx.WriteLine("Test failed!", ConsoleColor.Red);

                        }

                        return (res == 0 && test.Success) || (res != 0 && !test.Success) ? 0 : -1;
                    }
                }
                else
                {
                    ConsoleEx.WriteLine($"\nFile not found: {o.json}.", ConsoleColor.Red);
                    return -1;
                }
            }
            catch (InvalidProtocolBufferException ex)
            {
                // Reached when the JSON cannot be turned into the test message.
                ConsoleEx.WriteLine($"\nUnable to convert json string to SecurityDefinitionRequest: {ex}.", ConsoleColor.Red);
                return -1;
            }
            catch (Exception ex)
            {
                ConsoleEx.WriteLine($"Error creating a UDS: {ex}.", ConsoleColor.Red);
                return -1;
            }
        }

        /// <summary>
        /// Normalises each leg and then calls create_uds; returns -1 on a null response, 1 on an
        /// unsuccessful one and 0 on success, printing the outcome in each case.
        /// </summary>
        static int Run(ServiceContext ctx, SecurityDefinitionRequest uds)
        {
            Console.WriteLine("\nSending UDS...");

            var md = ctx.locate<MarketDataService>();

            foreach (var leg in uds.Legs)
            {
                // A leg with no side takes it from the sign of its quantity, so -5 becomes Sell 5
                // and a zero quantity leaves the side Undefined. A leg that already has a side
                // only has its quantity made non-negative.
                if (leg.Side == Side.Undefined)
                    leg.Side = leg.Quantity > 0 ? Side.Buy : (leg.Quantity < 0 ? Side.Sell : Side.Undefined);
                if (leg.Quantity < 0)
                    leg.Quantity = -leg.Quantity;
            }

            // A null response is reported as the server being down or hung.
            var res = ctx.locate<OrderService>().create_uds(uds);

            if (res == null)
            {
                ConsoleEx.WriteLine("Server is down or hung (create_uds() returned null).", ConsoleColor.Red);
                return -1;
            }
            else if (res.Success)
            {
                // The success message reads the Glbx description and the exchange security id from
                // the response.
                ConsoleEx.WriteLine($"UDS request succeeded: {res.Security.Glbx.SecurityDesc}, ExchangeSecurityID={res.ExchangeSecurityId}\nSecurity={res.Security}.", ConsoleColor.Green);
            }
            else
            {
                ConsoleEx.WriteLine($"UDS failed: response: {res}", ConsoleColor.Red);
                return 1;
            }
            return 0;
        }
    }
}
