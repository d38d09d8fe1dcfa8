/*
 * Turns an ExpDate back into a midnight DateTime. An all-zero default ExpDate makes the DateTime
 * constructor throw.
 */
using System;
using System.ComponentModel.Composition;
using ProtoBuf;
using briribex.api;
using briribex.utils;

namespace briribex.proto
{
	internal static class ExpDateExtensions
	{
		public static DateTime to_date_time(this ExpDate exp_date)
		{
			return new DateTime( (int)exp_date.year, (int) exp_date.month, (int)exp_date.day );
		}
	}
}
