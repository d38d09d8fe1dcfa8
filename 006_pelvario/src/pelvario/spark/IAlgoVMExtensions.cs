/*
 * `subscribe_definition` turns the `definition_changed` event into an observable. It emits the
 * current `json_definition` as soon as it is subscribed, then again on each change; disposing it
 * detaches the handler. `safe_get_badge_color` accepts a null view-model.
 */
using System;
using System.Collections.Immutable;
using System.Reactive.Linq;
using Newtonsoft.Json.Linq;
using pelvario.ui;

namespace pelvario.spark
{
  internal static class IAlgoVMExtensions
  {
    public static IObservable<JObject> subscribe_definition(this IAlgoVM vm)
    {
      return Observable.Create<JObject>(o =>
      {
        o.OnNext(vm.json_definition);
        vm.definition_changed += onchange;
        return Disposable.Create(() => vm.definition_changed -= onchange);

        void onchange()
        {
          o.OnNext(vm.json_definition);
        }
      });
    }

    public static System.Windows.Media.Color safe_get_badge_color(this IAlgoVM vm)
    {
      // A null view-model gives the default `Color`.
      return vm?.meta.Color.rgb_color() ?? default(System.Windows.Media.Color);
    }
  }

}
