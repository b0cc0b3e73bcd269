/*
 * Gathers one list per table row type into a single protobuf-net contract, so all tables serialize
 * together. Each list has a fixed field number and starts null.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public class DataSources
{
	[ProtoMember(1)]
	public List <DiamondShopData> m_DiamondShopData  = null;
	[ProtoMember(2)]
	public List <PeopleData> m_PeopleData  = null;
	[ProtoMember(3)]
	public List <ProductData> m_ProductData  = null;
	[ProtoMember(4)]
	public List <QuestData> m_QuestData  = null;
	[ProtoMember(5)]
	public List <ShopData> m_ShopData  = null;
	[ProtoMember(6)]
	public List <TownData> m_TownData  = null;
	[ProtoMember(7)]
	public List <TrafficData> m_TrafficData  = null;
}
