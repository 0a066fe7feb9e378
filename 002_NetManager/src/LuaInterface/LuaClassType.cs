/*
 * Internal pair of a Type and a jagged array of return Type lists.
 */
namespace LuaInterface
{
    using System;

    internal struct LuaClassType
    {
        public Type klass;
        public Type[][] returnTypes;
    }
}
