/*
 * Describes one contiguous range of bytes: storage area, DB number, starting byte offset and
 * count, with Value for the bytes themselves. Every property is a bare getter and setter with no
 * checks, so keeping Count and the length of Value in step is left to the caller.
 */
using static PublicFunction.PublicFunction;


namespace pelroNex
{
    public class SiemensGroup
    {
        public SiemensGroup()
        {
            // The parameterless form starts at byte 0 with Count 10, while GroupName, StoreType
            // and DB keep their type defaults.
            StartByteAdr = 0;
            Count = 10;
        }

        public SiemensGroup(string groupName, Common.StoreType StoreType, int DB, int StartByteAdr, int Count)
        {
            GroupName = groupName;
            this.StoreType = StoreType;
            this.DB = DB;
            this.StartByteAdr = StartByteAdr;
            this.Count = Count;
        }

        string _groupName;
        public string GroupName
        {
            set { _groupName = value; }
            get { return _groupName; }
        }

        Common.StoreType _StoreType;
        public Common.StoreType StoreType
        {
            set { _StoreType = value; }
            get { return _StoreType; }
        }

        int _db;
        public int DB
        {
            set { _db = value; }
            get { return _db; }
        }

        int _startByteAdr;
        public int StartByteAdr
        {
            set { _startByteAdr = value; }
            get { return _startByteAdr; }
        }

        int _count;
        public int Count
        {
            set { _count = value; }
            get { return _count; }
        }

        byte[] _value;
        public byte[] Value
        {
            set { _value = value; }
            get { return _value; }
        }
    }
}
