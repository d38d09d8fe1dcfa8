/*
 * Adds no members; it only forwards the context and qualifier to the authenticated base.
 */
using System;
using briribex.api.core;

namespace briribex.api.index
{
  internal abstract class IndexServiceBase 
    : AuthenticatedIndexServiceBase, IDisposable
  {
    public IndexServiceBase(
      ServiceContext context, 
      string qualifier = ""
    )
      : base(context, qualifier)
    {

    }
  }
}
