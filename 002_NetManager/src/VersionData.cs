/*
 * Parses a dot-separated version string into five integer parts, and formats the first four back
 * into a string.
 */
using UnityEngine;
using System;

public class VersionData
{
    public VersionData()
    {

    }

    public string Version
    {
        get;
        set;
    }

    public int RoadId
    {
        get;
        set;
    }

    public int UpgradeId
    {
        get;
        set;
    }

    public int PatchId
    {
        get;
        set;
    }

    public int ReleaseId
    {
        get;
        set;
    }

    public int BuildId
    {
        get;
        set;
    }

    public static VersionData Create(string version)
    {
        VersionData instance = new VersionData();
        // Returns null when the text has fewer than five dot-separated parts.
        if (instance != null && instance.Init(version))
        {
            return instance;
        }

        return null;
    }

    public bool Init(string versionText)
    {
        Version = versionText;
        // Parts after the fifth are ignored, and a non-numeric part makes Convert.ToInt32 throw;
        // Version keeps the raw text even when parsing fails.
        string[] res = versionText.Split('.');
        if (res.Length >= 5)
        {
            RoadId = Convert.ToInt32(res[0]);
            UpgradeId = Convert.ToInt32(res[1]);
            PatchId = Convert.ToInt32(res[2]);
            ReleaseId = Convert.ToInt32(res[3]);
            BuildId = Convert.ToInt32(res[4]);

            return true;
        }

        return false;
    }

    public string GetVersion()
    {
        return RoadId + "." + UpgradeId + "." + PatchId + "." + ReleaseId;
    }
}
