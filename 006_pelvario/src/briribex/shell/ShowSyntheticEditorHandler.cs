/*
 * Opens the synthetic editor in answer to create and clone requests from the bus. initialize
 * subscribes to both tags on the dispatcher. A create request resolves its security criteria
 * asynchronously, turns the chosen securities into contract legs, wraps them in a new default
 * synthetic and shows an editor view. A clone request copies an existing synthetic, resets its id
 * and numbers its name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using briribex.api;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.spark;
using pelvario.ui.utility;
using JetBrains.Annotations;
using pelvario;
using pelvario.ui.settings;
using pelvario.persist;
using Disposable = pelvario.Disposable;

namespace briribex.shell
{
    [Export(typeof(IInitializable))]
    internal class ShowSyntheticEditorHandler : IInitializable, IDisposable
    {
        readonly OrdersModel _model;
        readonly IBus _bus;
        IDisposable _dispose;

        [ImportingConstructor]
        public ShowSyntheticEditorHandler(IBus bus, OrdersModel model)
        {
            _bus = bus;
            _model = model;
        }

        static void _show_synthetic_editor(SyntheticEditorVM vm)
        {
            var view = new SyntheticEditorView { DataContext = vm };

            WindowUtilities.listen_for_close_requests(view);

            view.Show(-250, -200, true);
        }

        /// <summary>
        /// Bumps a trailing parenthesised number or appends one: "Fly(2)" gives "Fly(3)", "Fly"
        /// gives "Fly(1)", and null or empty gives empty. A number too big to parse, or equal to
        /// int.MaxValue, is not incremented, so "Fly(2147483647)" becomes "Fly(2147483647)(1)".
        /// </summary>
        static string _get_clone_name(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }
            // The lookarounds match only the digits, and only when the closing parenthesis ends
            // the string, so Replace swaps just that number.
            var regex = new Regex(@"(?<=\()\d+(?=\)$)");
            var match = regex.Match(name);
            if (match.Success && int.TryParse(match.Value, out var i) && i < int.MaxValue)
            {
                return regex.Replace(name, (i + 1).ToString());
            }
            return $"{name}(1)";
        }

        /// <summary>
        /// If no clause names explicit keys, every resolved security is used. Otherwise only keys
        /// found in the resolved dictionary are kept, in clause order; missing keys are skipped,
        /// and a key named in two clauses is added twice.
        /// </summary>
        async void _show_synthetic_create(SecurityCriteria security_criteria)
        {
            var securities = await security_criteria.securities(_bus);

            if (!security_criteria
                .clauses.Any(clause => clause.security_keys != null && clause.security_keys.Count > 0))
            {
                _show_synthetic_create(securities.Values.ToList());
            }
            else
            {
                var list = new List<SecurityImmutable>();
                foreach (var clause in security_criteria.clauses)
                {
                    if (clause.security_keys == null)
                    {
                        continue;
                    }

                    foreach (var securityKey in clause.security_keys)
                    {
                        if (securities.TryGetValue(securityKey, out var security))
                        {
                            list.Add(security);
                        }
                    }
                }

                _show_synthetic_create(list);
            }
        }

        /// <summary>
        /// A single future becomes a one-leg synthetic, and a single spread or synthetic is
        /// reopened with copies of its own legs. Any other single contract kind is logged and no
        /// editor opens. Zero or several securities each give one default leg.
        /// </summary>
        void _show_synthetic_create(IReadOnlyCollection<SecurityImmutable> securities)
        {
            if (securities.Count == 1)
            {
                var security = securities.First();

                switch (security.ContractCase)
                {
                    case Security.ContractOneofCase.Future:
                        _show_synthetic_create(new[]
                        {
                            SyntheticDataHelper.Defaults.ContractLeg(security)
                        });
                        break;
                    case Security.ContractOneofCase.Spread:
                        _show_synthetic_create(security.Spread.Legs.Select(l => l.CloneToMutable()));
                        break;
                    case Security.ContractOneofCase.Synthetic:
                        _show_synthetic_create(security.Synthetic.Legs.Select(l => l.CloneToMutable()));
                        break;
                    default:
                        Log.Ui.Warn($"{GetType()} unable to process security: {security}");
                        break;
                }
            }
            else
            {
                _show_synthetic_create(securities.Select(s => new ContractLeg(SyntheticDataHelper.Defaults.ContractLeg(s))));
            }
        }

        void _show_synthetic_clone(SecurityImmutable security)
        {
            if (security.ContractCase == Security.ContractOneofCase.Synthetic)
            {
                // A security of any other contract kind opens nothing. The copy gets id 0 and a
                // bumped name, so it shares neither with its source.
                var synthetic = security.CloneToMutable();
                synthetic.Id = 0;
                synthetic.Synthetic.Name = _get_clone_name(synthetic.Synthetic.Name);
                _show_synthetic_editor(new SyntheticEditorVM(_bus, _model, new SecurityImmutable(synthetic), true));
            }
        }

        void _show_synthetic_create(IEnumerable<ContractLeg> legs)
        {
            // The symbol comes from the first leg's security, or is empty when there are no legs.
            var synth_contract = SyntheticDataHelper.Defaults.SyntheticContract("Synthetic", legs);
            var sec = new SecurityImmutable(new Security
            {
                Synthetic = synth_contract,
                Symbol = legs.FirstOrDefault()?.Security.Symbol ?? string.Empty,
                ContractSpec = SecurityDataHelper.Defaults.ContractSpecification
            });

            _show_synthetic_editor(new SyntheticEditorVM(_bus, _model, sec, false));
        }

        int IInitializable.priority => int.MaxValue;

        void IInitializable.initialize()
        {
            // Earlier subscriptions are dropped first, so calling initialize again does not open
            // two editors per request.
            Disposable.dispose(ref _dispose);

            _dispose = Disposable.Create(
                _bus.subscribe(SparkTags.ShowSyntheticCreateTag)
                    .OnDispatcher()
                    .Subscribe(_show_synthetic_create),
                _bus.subscribe(SparkTags.ShowSyntheticCloneTag)
                    .OnDispatcher()
                    .Subscribe(_show_synthetic_clone));
        }

        void IDisposable.Dispose()
        {
            Disposable.dispose(ref _dispose);
        }
    }
}
