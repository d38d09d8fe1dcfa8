/*
 * Adds an extension that reads an order state's native state, which may be null.
 */
using briribex.collections;
using briribex.api.admin;
using briribex.utils;
using System.Collections.Immutable;

namespace briribex.api.orderman
{
	public static class OrderUtilities {

		public static NativeOrderStateImmutable? native_order_state(this OrderStateImmutable order) {
			return order.NativeState;
		}
	}
}
