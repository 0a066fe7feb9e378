/*
 * Reader delegate that returns a chunk string and updates ReaderInfo and size by ref.
 */
namespace LuaInterface
{
    using System;

    public delegate string LuaChunkReader(IntPtr luaState, ref ReaderInfo data, ref uint size);
}
