/*
 * Abstract ML service base that inherits dispatch, access checks and publishing unchanged.
 */
using System;
using briribex.api.core;
namespace briribex.api.ml {



internal abstract class MLServiceBase: AuthenticatedMLServiceBase, IDisposable {
    public MLServiceBase(ServiceContext context, string qualifier = "") : base(context, qualifier) {}
}

}
