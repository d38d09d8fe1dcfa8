/*
 * Holds one MBOPacketRecord for Excel. It can be built from a record, from an object row, or from
 * a parquet record copied field by field through a name-to-value dictionary. It converts back to
 * an object row, and it validates by passing the held record by ref, so any change the callee
 * makes stays in it.
 */
using briribex.ml;

namespace briribex.excel
{
    public class MBOPacketRecordWrapper
    {
        public MBOPacketRecord record
        {
            get { return _record; }
            private set { _record = value; }
        }

        public MBOPacketRecordWrapper(in MBOPacketRecord rec)
        {
            record = rec;
        }

        public MBOPacketRecordWrapper(in MBOPacketRecordParquet rec)
        {
            var dict = Reflector<MBOPacketRecordParquet>.to_dictionary(rec);
            // Fields absent from the dictionary keep their values from the default-initialised
            // _record.
            _record = Reflector<MBOPacketRecord>.from_dictionary(dict, in _record);
        }


        public MBOPacketRecordWrapper(object[] objects)
        {
            _record = Reflector<MBOPacketRecord>.convert(objects, in _record);
        }

        public object[] to_object_array()
        {
            return Reflector<MBOPacketRecord>.convert(record);
        }

        public bool is_valid()
        {
            return MLInterop.validate_packet(ref _record);
        }

        public bool condition_and_validate()
        {
            return MLInterop.condition_and_validate_packet(ref _record);
        }

        #region data_members

        // we need a non-volatile (deep) copy.
        private MBOPacketRecord _record = new MBOPacketRecord();

        #endregion
    } // record wrapper
}
