using ProtoBuf;
/// <summary>
/// 城市
/// </summary>
[ProtoContract]
public class TownData
{
	/// <summary>
    /// 编号
	/// </summary>		
	[ProtoMember(1)]
	public int Id;
	/// <summary>
    /// 城市名称
	/// </summary>		
	[ProtoMember(2)]
	public string Name;
	/// <summary>
    /// 预设名
	/// </summary>		
	[ProtoMember(3)]
	public string PrefabName;
	/// <summary>
    /// 图标名
	/// </summary>		
	[ProtoMember(4)]
	public string IconName;
	/// <summary>
    /// 加成
	/// </summary>		
	[ProtoMember(5)]
	public float ProfitMulti;
	/// <summary>
    /// 设计消耗
	/// </summary>		
	[ProtoMember(6)]
	public string Cost;
	/// <summary>
    /// 开放内容
	/// </summary>		
	[ProtoMember(7)]
	public int[] UnlockShops;
	/// <summary>
    /// X最小
	/// </summary>		
	[ProtoMember(8)]
	public int XMin;
	/// <summary>
    /// X最大
	/// </summary>		
	[ProtoMember(9)]
	public int XMax;
	/// <summary>
    /// Y最小
	/// </summary>		
	[ProtoMember(10)]
	public int ZMin;
	/// <summary>
    /// Y最大
	/// </summary>		
	[ProtoMember(11)]
	public int ZMax;
    /// <summary>
    /// 系统获取实例
    /// </summary>
    public TownData GetData(DataRow r)
    {
        // Builds a new instance without touching this one. The Pull order must match the table's
        // column order, because no column names are passed.
        TownData data = new TownData();
        // The default value passed in only selects the overload by its type. Name, PrefabName,
        // IconName and Cost use the argument-less call.
        data.Id = r.Pull(data.Id);
        data.Name = r.Pull();
        data.PrefabName = r.Pull();
        data.IconName = r.Pull();
        data.ProfitMulti = r.Pull(data.ProfitMulti);
        data.Cost = r.Pull();
        data.UnlockShops = r.Pull(data.UnlockShops);
        data.XMin = r.Pull(data.XMin);
        data.XMax = r.Pull(data.XMax);
        data.ZMin = r.Pull(data.ZMin);
        data.ZMax = r.Pull(data.ZMax);
        return data;
    }
    /// <summary>
    /// 克隆
    /// </summary>
    public TownData Clone()
    {
        // The UnlockShops array is shared, not copied. Changing an element on the clone changes
        // the source too.
        return new TownData 
        {
            Id = this.Id,
            Name = this.Name,
            PrefabName = this.PrefabName,
            IconName = this.IconName,
            ProfitMulti = this.ProfitMulti,
            Cost = this.Cost,
            UnlockShops = this.UnlockShops,
            XMin = this.XMin,
            XMax = this.XMax,
            ZMin = this.ZMin,
            ZMax = this.ZMax,
        };
    }
}
