/*
 * Mail payloads: a versioned mail list, mails that each carry one item type, id and count with an
 * add time, and the items received when taking one mail or all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetMailData{
	public int MailVersion{ get; set; }
	public List<MailData> Mails{ get; set; }	
}

public class MailReveiveData{
	public int IsAll { get; set; }
	public int MailId{ get; set; }
	public List<CommonItem> Items{ get; set; }	
}

public class MailData{
	public int Id{ get; set; }
	public int Type{ get; set; }
	public int AddTime{ get; set; }
	public int ItemType{ get; set; }
	public int ItemId{ get; set; }
	public int Num{ get; set; }
}
