/*
 * Pairs a textual variable address with its DataType and an untyped value. The two constructors
 * differ only in whether VarValue is filled, so a variable built with the two-argument form keeps
 * VarValue null until something assigns it.
 */
using pelroNex.Common;
using static PublicFunction.PublicFunction;

namespace pelroNex
{
    public class SiemensVar
    {
        public SiemensVar(string VarAddress, DataType VarType)
        {
            this.VarAddress = VarAddress;
            this.VarType = VarType;
        }

        public SiemensVar(string VarAddress, DataType VarType, object VarValue)
        {
            this.VarAddress = VarAddress;
            this.VarType = VarType;
            // VarValue is an object, so nothing here checks that the given value matches VarType;
            // that pairing rests with the caller.
            this.VarValue = VarValue;
        }

        string _varAddress;
        public string VarAddress
        {
            set { _varAddress = value; }
            get { return _varAddress; }
        }

        DataType _varType;
        /// <summary>
        /// 共支持以下几种数据类型
        /// 1. BOOL类型常用于单一bool变量,如M100.6 
        /// 2. BYTE类型为字节类型，用于一个字节的多个BOOL变量，对应格式为MB100 
        /// 3. WORD为字类型，一次性读取16个bool变量，对应的格式为MW100 
        /// 4. INT 整数，两个字节，带符合数据， DINT 双整数，四个字节带符号数据 
        /// 5. REAL类型为4字节浮点数类是，对应格式为MD100 
        /// 6. STRING 字符串
        /// 7. DT 时间类型
        /// </summary>
        public DataType VarType
        {
            set { _varType = value; }
            get { return _varType; }
        }

        object _varValue;
        public object VarValue
        {
            set { _varValue = value; }
            get { return _varValue; }
        }
    }
}
