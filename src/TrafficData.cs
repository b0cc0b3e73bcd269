using ProtoBuf;
/// <summary>
/// 人流量数据
/// </summary>
[ProtoContract]
public class TrafficData
{
	/// <summary>
    /// id
	/// </summary>		
	[ProtoMember(1)]
	public int id;
	/// <summary>
    /// 等级
	/// </summary>		
	[ProtoMember(2)]
	public int Level;
	/// <summary>
    /// 每分钟人流量
	/// </summary>		
	[ProtoMember(3)]
	public int Ppm;
	/// <summary>
    /// 价格
	/// </summary>		
	[ProtoMember(4)]
	public string Price;
	/// <summary>
    /// 城市数量
	/// </summary>		
	[ProtoMember(5)]
	public int TownNum;
    /// <summary>
    /// 系统获取实例
    /// </summary>
    public TrafficData GetData(DataRow r)
    {
        // Reads the columns in table order into a new instance. The default passed to Pull only
        // selects the overload.
        TrafficData data = new TrafficData();
        data.id = r.Pull(data.id);
        data.Level = r.Pull(data.Level);
        data.Ppm = r.Pull(data.Ppm);
        data.Price = r.Pull();
        data.TownNum = r.Pull(data.TownNum);
        return data;
    }
    /// <summary>
    /// 克隆
    /// </summary>
    public TrafficData Clone()
    {
        // There are no arrays here, so the clone shares nothing mutable with the source.
        return new TrafficData 
        {
            id = this.id,
            Level = this.Level,
            Ppm = this.Ppm,
            Price = this.Price,
            TownNum = this.TownNum,
        };
    }
}
