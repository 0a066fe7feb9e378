/*
 * Forwards calls by function name to CtrlManager through Util.CallMethod. OnInit invokes its Start
 * function, and CreateCtrl passes its arguments on to CreateCtrl.
 */
using LuaFramework;
using UnityEngine;

namespace LuaFramework.Manager
{
    public class ControlManager : View
    {

        public void OnInit()
        {

            CallMethod("Start");
        }

        public void CreateCtrl(params object[] args)
        {
            CallMethod("CreateCtrl", args);
        }



        /// <summary>
        ///  调用方法
        /// </summary>
        public object[] CallMethod(string func, params object[] args)
        {
            return Util.CallMethod("CtrlManager", func, args);
        }
    }
}
