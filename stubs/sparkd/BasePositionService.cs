// Stand-in for the back end's BasePositionService, part of the back-end stand-in sparkd: parses a GMI position CSV into
// a Statement. One line per position: `account,security,side,quantity,price`, the account by name or id, the security
// by id or description, the side B/BUY or S/SELL; blank lines, lines starting with '#' and a header line (a first line
// whose quantity is no number) are skipped; the first bad line fails the whole file. For a logged-in caller the
// statement is also booked: it goes out on the statements stream and its positions become the start-of-day positions
// of the accounts it lists (Store.Positions.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.position;
using Google.Protobuf.WellKnownTypes;

namespace sparkd
{
    class BasePositionService : AuthenticatedBasePositionServiceBase
    {
        readonly Store _store;
        StatementsPublisher _statements;   // not readonly: its string-key counter lives in the struct

        public BasePositionService(ServiceContext context, Store store) : base(context)
        {
            _store = store;
            _statements = make_statements_publisher();
        }

        public override void dispatch(RequestHeader header, System.IO.Stream request, Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 1);

        public override Task<GMI_ParseResult> parse_gmi_csv(AuthTokenImmutable? token, GMI_CSVBlock request)
        {
            var statement = new Statement
            {
                SourceId = "GMI-" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(request.Text)))[..12], Timestamp = Timestamp.FromDateTime(DateTime.UtcNow),
            };
            var lines = request.Text.Replace("\r", "").Split('\n');
            var first = Array.FindIndex(lines, l => l.Trim() != "" && !l.Trim().StartsWith("#"));
            lock (_store.sync)
            {
                for (int n = 0; n < lines.Length; n++)
                {
                    var line = lines[n].Trim();
                    if (line == "" || line.StartsWith("#")) continue;
                    var c = line.Split(',').Select(x => x.Trim()).ToArray();
                    long qty = 0;
                    double price = 0;
                    var ok = c.Length == 5 && long.TryParse(c[3], out qty) & double.TryParse(c[4], NumberStyles.Float, CultureInfo.InvariantCulture, out price);
                    if (!ok && n == first && c.Length == 5) continue;
                    if (!ok) return fail($"line {n + 1}: expected account,security,side,quantity,price, got '{line}'");
                    var account = _store.account(uint.TryParse(c[0], out var a) ? a : 0, c[0]);
                    var security = uint.TryParse(c[1], out var s) ? _store.securities.GetValueOrDefault(s) : _store.find_security(Venue.Unset, c[1]);
                    var side = c[2].ToUpperInvariant() switch { "B" or "BUY" => Side.Buy, "S" or "SELL" => Side.Sell, _ => Side.Undefined };
                    if (account == null) return fail($"line {n + 1}: no account {c[0]}");
                    if (security == null) return fail($"line {n + 1}: no security {c[1]}");
                    if (side == Side.Undefined || qty <= 0) return fail($"line {n + 1}: side must be B or S and quantity positive");
                    statement.Positions.Add(new BasePosition { AccountId = account.Id, SecurityId = security.Id, Side = side, Quantity = qty, AvgPrice = price });
                }
                if (_store.user(token) != null)
                {
                    foreach (var id in statement.Positions.Select(p => p.AccountId).Distinct()) _store.statements[id] = statement;
                    _statements.append(statement);
                    _store.changed_positions();
                }
            }
            return Task.FromResult(new GMI_ParseResult { Success = statement });
        }

        static Task<GMI_ParseResult> fail(string why) => Task.FromResult(new GMI_ParseResult { Failure = why });
    }
}
