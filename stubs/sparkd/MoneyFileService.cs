// Stand-in for the back end's MoneyFileService, part of the back-end stand-in sparkd: parses the money CSV the request
// carries into cash balances (CashBalanceBatch, which MarginService.set_cash_balance_batch takes). One line per account:
// `account,cash_balance`, the account by name or id; blank lines, lines starting with '#' and a header line (a first
// line whose balance is no number) are skipped. The first bad line fails the whole file.
using System.Globalization;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.position;

namespace sparkd
{
    class MoneyFileService : AuthenticatedMoneyFileServiceBase
    {
        readonly Store _store;
        public MoneyFileService(ServiceContext context, Store store) : base(context) { _store = store; }

        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch);

        public override Task<Money_ParseResult> parse_money_csv(AuthTokenImmutable? token, Money_CSVBlock request)
        {
            var batch = new CashBalanceBatch();
            var lines = request.Text.Replace("\r", "").Split('\n');
            var first = System.Array.FindIndex(lines, l => l.Trim() != "" && !l.Trim().StartsWith("#"));
            lock (_store.sync)
                for (int n = 0; n < lines.Length; n++)
                {
                    var line = lines[n].Trim();
                    if (line == "" || line.StartsWith("#")) continue;
                    var cells = line.Split(',');
                    double balance = 0;
                    var is_number = cells.Length == 2 && double.TryParse(cells[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out balance);
                    if (!is_number && n == first && cells.Length == 2) continue;
                    if (!is_number) return fail($"line {n + 1}: expected account,cash_balance, got '{line}'");
                    var name = cells[0].Trim();
                    var account = _store.account(uint.TryParse(name, out var id) ? id : 0, name);
                    if (account == null) return fail($"line {n + 1}: no account {name}");
                    batch.CashBalance.Add(new CashBalanceItem { AccountId = (int)account.Id, CashBalance = balance });
                }
            return Task.FromResult(new Money_ParseResult { Success = batch });
        }

        static Task<Money_ParseResult> fail(string why) => Task.FromResult(new Money_ParseResult { Failure = why });
    }
}
