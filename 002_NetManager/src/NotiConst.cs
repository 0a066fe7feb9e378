/*
 * String constants naming notification messages for start-up, message dispatch, and update
 * extract, download and progress.
 */
using UnityEngine;

public class NotiConst {
	public const string START_UP = "StartUp";
	public const string DISPATCH_MESSAGE = "DispatchMessage";
	public const string NET_DISPATCH = "NetDispatchMessage";
	public const string UPDATE_MESSAGE = "UpdateMessage";
	public const string UPDATE_EXTRACT = "UpdateExtract";
	public const string UPDATE_DOWNLOAD = "UpdateDownload";
	public const string UPDATE_PROGRESS= "UpdateProgress";
}
