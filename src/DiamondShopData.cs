/*
 * Holds one table row for protobuf-net: an id, a type, icon and text strings, MaxLv, a float
 * Upgrade and twenty numbered integers Lv1 to Lv20. GetData is an instance method, but it ignores
 * its own fields. It builds a fresh object and fills it from a DataRow, so a throwaway instance
 * can serve as the parser. Clone makes a member-by-member copy.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public class DiamondShopData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int DiamondType;
	[ProtoMember(3)]
	public string IconName;
	[ProtoMember(4)]
	public string InfoTxt;
	[ProtoMember(5)]
	public int MaxLv;
	[ProtoMember(6)]
	public float Upgrade;
	[ProtoMember(7)]
	public int Lv1;
	[ProtoMember(8)]
	public int Lv2;
	[ProtoMember(9)]
	public int Lv3;
	[ProtoMember(10)]
	public int Lv4;
	[ProtoMember(11)]
	public int Lv5;
	[ProtoMember(12)]
	public int Lv6;
	[ProtoMember(13)]
	public int Lv7;
	[ProtoMember(14)]
	public int Lv8;
	[ProtoMember(15)]
	public int Lv9;
	[ProtoMember(16)]
	public int Lv10;
	[ProtoMember(17)]
	public int Lv11;
	[ProtoMember(18)]
	public int Lv12;
	[ProtoMember(19)]
	public int Lv13;
	[ProtoMember(20)]
	public int Lv14;
	[ProtoMember(21)]
	public int Lv15;
	[ProtoMember(22)]
	public int Lv16;
	[ProtoMember(23)]
	public int Lv17;
	[ProtoMember(24)]
	public int Lv18;
	[ProtoMember(25)]
	public int Lv19;
	[ProtoMember(26)]
	public int Lv20;

	/// <summary>
	/// The 26 Pull calls take cells left to right. A column inserted in the table needs a call
	/// inserted at the same position, or every later field shifts. Each t.X argument is still zero
	/// and only picks the int or float overload.
	/// </summary>
	public DiamondShopData GetData(DataRow r)
	{
		var t = new DiamondShopData();
		t.Id = r.Pull(t.Id);
		t.DiamondType = r.Pull(t.DiamondType);
		t.IconName = r.Pull();
		t.InfoTxt = r.Pull();
		t.MaxLv = r.Pull(t.MaxLv);
		// Parsed as float with the invariant culture, so the table must use '.' as its decimal
		// separator.
		t.Upgrade = r.Pull(t.Upgrade);
		t.Lv1 = r.Pull(t.Lv1);
		t.Lv2 = r.Pull(t.Lv2);
		t.Lv3 = r.Pull(t.Lv3);
		t.Lv4 = r.Pull(t.Lv4);
		t.Lv5 = r.Pull(t.Lv5);
		t.Lv6 = r.Pull(t.Lv6);
		t.Lv7 = r.Pull(t.Lv7);
		t.Lv8 = r.Pull(t.Lv8);
		t.Lv9 = r.Pull(t.Lv9);
		t.Lv10 = r.Pull(t.Lv10);
		t.Lv11 = r.Pull(t.Lv11);
		t.Lv12 = r.Pull(t.Lv12);
		t.Lv13 = r.Pull(t.Lv13);
		t.Lv14 = r.Pull(t.Lv14);
		t.Lv15 = r.Pull(t.Lv15);
		t.Lv16 = r.Pull(t.Lv16);
		t.Lv17 = r.Pull(t.Lv17);
		t.Lv18 = r.Pull(t.Lv18);
		t.Lv19 = r.Pull(t.Lv19);
		t.Lv20 = r.Pull(t.Lv20);
		return t;
	}

	/// <summary>
	/// Every field is listed by hand, so a field added to the class must also be added here, or
	/// clones will lack it.
	/// </summary>
	public DiamondShopData Clone()
	{
		return new DiamondShopData
			{
			Id = Id,
			DiamondType = DiamondType,
			IconName = IconName,
			InfoTxt = InfoTxt,
			MaxLv = MaxLv,
			Upgrade = Upgrade,
			Lv1 = Lv1,
			Lv2 = Lv2,
			Lv3 = Lv3,
			Lv4 = Lv4,
			Lv5 = Lv5,
			Lv6 = Lv6,
			Lv7 = Lv7,
			Lv8 = Lv8,
			Lv9 = Lv9,
			Lv10 = Lv10,
			Lv11 = Lv11,
			Lv12 = Lv12,
			Lv13 = Lv13,
			Lv14 = Lv14,
			Lv15 = Lv15,
			Lv16 = Lv16,
			Lv17 = Lv17,
			Lv18 = Lv18,
			Lv19 = Lv19,
			Lv20 = Lv20,
		};
	}
}
