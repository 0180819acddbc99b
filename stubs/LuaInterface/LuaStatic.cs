// Stand-in for uLua's LuaStatic: the file loader behind LuaScriptMgr.DoFile and Lua's require.
// ResMgr.UpdateRes replaces it with ResMgr.LoadLuaBytes once resources are updated.
using System.IO;

namespace LuaInterface
{
    public static class LuaStatic
    {
        public static ReadLuaFile Load = ReadAssetFile;

        /// <summary>
        /// Reads Assets/Lua/&lt;name&gt;.lua under the working folder, like ResMgr.LoadLua; null
        /// when there is no such file.
        /// </summary>
        static byte[] ReadAssetFile(string name)
        {
            if (name.EndsWith(".lua"))
            {
                name = name.Substring(0, name.Length - 4);
            }
            string path = Path.Combine("Assets", "Lua", name + ".lua");
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }
    }
}
