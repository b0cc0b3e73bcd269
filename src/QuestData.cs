/*
 * Holds one table row with an id, text, an int Type, a RewardId and two fields kept as raw
 * strings, Value and RewardNum. Parsing those two strings is left to callers. GetData reads them
 * in column order, and Clone copies each field.
 */
using System;
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public class QuestData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public string QuestText;
	[ProtoMember(3)]
	public int Type;
	[ProtoMember(4)]
	public string Value;
	[ProtoMember(5)]
	public int RewardId;
	[ProtoMember(6)]
	public string RewardNum;

	public QuestData GetData(DataRow r)
	{
		var t = new QuestData();
		t.Id = r.Pull(t.Id);
		t.QuestText = r.Pull();
		t.Type = r.Pull(t.Type);
		t.Value = r.Pull();
		t.RewardId = r.Pull(t.RewardId);
		t.RewardNum = r.Pull();
		return t;
	}

	public QuestData Clone()
	{
		return new QuestData
			{
			Id = Id,
			QuestText = QuestText,
			Type = Type,
			Value = Value,
			RewardId = RewardId,
			RewardNum = RewardNum,
		};
	}
}
