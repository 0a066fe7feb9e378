/*
 * Per-argument record holding an index, an ExtractValue reader, and a params-array flag with its
 * type.
 */
namespace LuaInterface
{
    using System;

    internal struct MethodArgs
    {
        public int index;
        public ExtractValue extractValue;
        public bool isParamsArray;
        public Type paramsArrayType;
    }
}
