/*
 * Small value types for native time values: LLDateTime wraps a raw ulong that lldatetime turns
 * into a UTC DateTime, and LLDate holds separate year, month and day fields.
 */
using briribex.utils;
using System;

namespace pelvario.utils {
    public struct LLDateTime {
        private ulong _value;

        public LLDateTime(ulong value)
        {
            this._value = value;
        }

        private DateTime to_datetime() => _value.lldatetime();


        public static implicit operator DateTime(LLDateTime time) => time.to_datetime();

        public static implicit operator LLDateTime(DateTime time) => new LLDateTime((ulong)time.Ticks);

        public static LLDateTime now() => new LLDateTime(BRIRIBEXNativeMethods.ll_now());

        public ulong value => _value;

    };

    public struct LLDate {
        public ushort year;
        public byte   month;
        public byte   day;

        /// <summary>
        /// Any zero field gives DateTime.MinValue; nonzero but out-of-range parts, such as month
        /// 13, make the DateTime constructor throw.
        /// </summary>
        private DateTime to_date() => year > 0 && month > 0 && day > 0 ? new DateTime(year, month, day): DateTime.MinValue;
        public static implicit operator DateTime(LLDate date) => date.to_date();


    }


}
