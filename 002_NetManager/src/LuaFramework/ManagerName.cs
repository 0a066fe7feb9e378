/*
 * Constants holding the string name of each framework manager, from the Lua script manager to the
 * language manager, so code refers to each one through a single shared constant.
 */
using System.Security.Cryptography;
using LuaFramework;
using UnityEngine;

namespace LuaFramework {
    public class ManagerName { 
      public const string Lua = "LuaScriptMgr";
      public const string Game = "GameManager";
      public const string Timer = "TimeManager";
      public const string Music = "MusicManager";
      public const string Panel = "PanelManager";
      public const string DBData = "DBDataManager";
      public const string GameData = "GameDataManager";
      public const string Network = "NetworkManager";
      public const string Control = "ControllManager";
      public const string Scene = "SceneManager";
      public const string Resource = "ResourcesManager";
      public const string Thread = "ThreadManager";
      public const string Language = "LanguageManager";
    }
}
