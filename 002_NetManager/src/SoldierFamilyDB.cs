/*
 * Soldier family table row with up to five member ids, a name and an attributes string.
 * GetSoldierAddtion parses that string on the first call into bonus groups, one per attribute id
 * in ascending order. It caches the result for all later calls.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SoldierFamilyDB {
	public int Id{ get; set;}
	public int Member1{ get; set;}
	public int Member2{ get; set;}
	public int Member3{ get; set;}
	public int Member4{ get; set;}
	public int Member5{ get; set;}
	public string Name{ get; set;}
	public string Attributes{ get; set;}

	private List<SoldierAddInfo> SoldierAddtion;

	public List<SoldierAddInfo> GetSoldierAddtion() {
		if (SoldierAddtion == null) {
			List<SoldierAddInfo> addtion = new List<SoldierAddInfo> ();

			// An empty or "-1" string yields an empty list, which is cached like any other result.
			if (Attributes != string.Empty && Attributes != "-1") {
				// Entries are split by ';' and each entry by '=' into id, prop and value. For
				// example, "2=a=5;1=b=3;2=c=1" gives group 1 holding b, then group 2 holding a and
				// c.
				string[] keyvlaue = this.Attributes.Split (';');

				List<AttributesInfo> attrlist = new List<AttributesInfo> ();

				for (int i = 0; i < keyvlaue.Length; i++) {
					string[] key = keyvlaue[i].Split('=');
					AttributesInfo attrInfo = new AttributesInfo ();
					attrInfo.Id = Convert.ToInt32(key [0]);
					attrInfo.Prop = key [1];
					attrInfo.Value = key [2];
					attrlist.Add (attrInfo);
				}

				// Sorting by id puts groups in ascending id order; within one id, List.Sort does
				// not keep the original order.
				attrlist.Sort ((x, y) => {
					return x.Id - y.Id;
				});

				for (int i = 0; i < attrlist.Count; i++) {
					bool IsExist = false;

					for (int j = 0; j < addtion.Count; j++) {
						if (addtion [j].Key == attrlist [i].Id) {
							addtion [j].AddAttr.Add (attrlist [i]);
							IsExist = true;
							break;
						}
					}

					if (!IsExist) {
						SoldierAddInfo addinfo = new SoldierAddInfo ();
						addinfo.Key = attrlist [i].Id;
						addinfo.AddAttr.Add (attrlist [i]);
						addtion.Add (addinfo);
					}
				}
			}
			SoldierAddtion = addtion;
		}

		return SoldierAddtion;
	}
}
