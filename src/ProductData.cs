/*
 * Holds one localized entry, with an id, English and Simplified Chinese text and an icon name, for
 * protobuf-net. GetData reads four cells in order from a DataRow into a new object, and Clone
 * copies them.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public class ProductData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public string English;
	[ProtoMember(3)]
	public string ChineseSimplified;
	[ProtoMember(4)]
	public string Icon;

	public ProductData GetData(DataRow r)
	{
		var t = new ProductData();
		t.Id = r.Pull(t.Id);
		t.English = r.Pull();
		t.ChineseSimplified = r.Pull();
		t.Icon = r.Pull();
		return t;
	}

	public ProductData Clone()
	{
		return new ProductData
			{
			Id = Id,
			English = English,
			ChineseSimplified = ChineseSimplified,
			Icon = Icon,
		};
	}
}
