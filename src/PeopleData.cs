/*
 * Holds one table row: id, type, coin sum, a float min/max walk speed, a prefab name and a level,
 * all tagged for protobuf-net. GetData reads a DataRow in column order into a new object, and
 * Clone copies each field.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public class PeopleData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int PeopleType;
	[ProtoMember(3)]
	public int SumCoins;
	[ProtoMember(4)]
	public float MinWalkSpeed;
	[ProtoMember(5)]
	public float MaxWalkSpeed;
	[ProtoMember(6)]
	public string Prefab;
    [ProtoMember(7)]
	public int peopleLevel;
    
    /// <summary>
    /// Reads seven cells in order, with the two speeds parsed as invariant-culture floats. Moving
    /// peopleLevel or Prefab in the table means reordering these calls.
    /// </summary>
    public PeopleData GetData(DataRow r)
	{
		var t = new PeopleData();
		t.Id = r.Pull(t.Id);
		t.PeopleType = r.Pull(t.PeopleType);
		t.SumCoins = r.Pull(t.SumCoins);
		t.MinWalkSpeed = r.Pull(t.MinWalkSpeed);
		t.MaxWalkSpeed = r.Pull(t.MaxWalkSpeed);
		t.Prefab = r.Pull();
		t.peopleLevel = r.Pull(t.peopleLevel);
		return t;
	}

	public PeopleData Clone()
	{
		return new PeopleData
			{
			Id = Id,
			PeopleType = PeopleType,
			SumCoins = SumCoins,
			MinWalkSpeed = MinWalkSpeed,
			MaxWalkSpeed = MaxWalkSpeed,
			Prefab = Prefab,
			peopleLevel = peopleLevel,
		};
	}
}
