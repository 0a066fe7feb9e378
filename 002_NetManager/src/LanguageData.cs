/*
 * Row mapping a numeric id and path to Simplified Chinese text.
 */
using UnityEngine;

public class LanguageData {
	public int Id{ get; set;}
	public string Path{ get; set;}
	public string SimplifiedChinese{ get; set;}
}
