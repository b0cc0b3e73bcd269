/*
 * Holds one shop's configuration row as a protobuf contract, builds a new instance from a DataRow
 * with one Pull call per field, and copies itself field by field. The ProtoMember numbers fix each
 * field's serialized tag, so renumbering a field stops data written with the old numbers from
 * reading back into it. GetData never reads or changes the object it is called on; it only returns
 * a freshly built one. Clone shares every array with its source, so writing an element of
 * Products, MaxGoods or any other array in the copy also changes the original.
 */
using ProtoBuf;
/// <summary>
/// 店铺数据
/// </summary>
[ProtoContract]
public class ShopData
{
	/// <summary>
    /// id
	/// </summary>		
	[ProtoMember(1)]
	public int Id;
	/// <summary>
    /// 店铺类型1：生产类；2：管理类
	/// </summary>		
	[ProtoMember(2)]
	public int ShopType;
	/// <summary>
    /// 解锁消耗
	/// </summary>		
	[ProtoMember(3)]
	public string UnlockCost;
	/// <summary>
    /// 初始店员数量
	/// </summary>		
	[ProtoMember(4)]
	public int InitSNum;
	/// <summary>
    /// 最大店员数
	/// </summary>		
	[ProtoMember(5)]
	public int MaxSNum;
	/// <summary>
    /// 能生产的产品id
	/// </summary>		
	[ProtoMember(6)]
	public int[] Products;
	/// <summary>
    /// 解锁星级列表
	/// </summary>		
	[ProtoMember(7)]
	public int[] UnlockStoreLvl;
	/// <summary>
    /// 星级对应shop模型列表
	/// </summary>		
	[ProtoMember(8)]
	public int[] StoreModelLvl;
	/// <summary>
    /// 初始生产速度
	/// </summary>		
	[ProtoMember(9)]
	public float PProduceSec;
	/// <summary>
    /// 每升级产速生产率增加量
	/// </summary>		
	[ProtoMember(10)]
	public float PProduceSecUp;
	/// <summary>
    /// 冷却时间升级消耗
	/// </summary>		
	[ProtoMember(11)]
	public string PCDUpCoin;
	/// <summary>
    /// 冷却时间升级消耗增加指数
	/// </summary>		
	[ProtoMember(12)]
	public float PCDUpPow;
	/// <summary>
    /// 生产部门最大级
	/// </summary>		
	[ProtoMember(13)]
	public int PMaxLv;
	/// <summary>
    /// 初始自营物品数量
	/// </summary>		
	[ProtoMember(14)]
	public string PFIT;
	/// <summary>
    /// 自营物品数量升级增加量
	/// </summary>		
	[ProtoMember(15)]
	public string PFITUp;
	/// <summary>
    /// 自营物品数量升级消耗
	/// </summary>		
	[ProtoMember(16)]
	public string PFITUpCoin;
	/// <summary>
    /// 自营物品数量升级增加消耗指数
	/// </summary>		
	[ProtoMember(17)]
	public float PFITUpPow;
	/// <summary>
    /// 自营物品数量升级时的货物增加倍数
	/// </summary>		
	[ProtoMember(18)]
	public int[] PFITUpMulti;
	/// <summary>
    /// 初始服务生产速度
	/// </summary>		
	[ProtoMember(19)]
	public float SPersonSec;
	/// <summary>
    /// 每升级服务生产速度增加量
	/// </summary>		
	[ProtoMember(20)]
	public float SPersonSecUp;
	/// <summary>
    /// 服务部门最大级
	/// </summary>		
	[ProtoMember(21)]
	public int SMaxLv;
	/// <summary>
    /// 升级消耗
	/// </summary>		
	[ProtoMember(22)]
	public string SPersonUpCoin;
	/// <summary>
    /// 升级消耗增加指数
	/// </summary>		
	[ProtoMember(23)]
	public float SPersonUpPow;
	/// <summary>
    /// 生产部门解锁shopmodel的级数列表
	/// </summary>		
	[ProtoMember(24)]
	public int[] PpUnlockShopModelLv;
	/// <summary>
    /// 服务部门解锁金钱
	/// </summary>		
	[ProtoMember(25)]
	public string[] SpUnlockCoin;
	/// <summary>
    /// 生产平台各等级店员队列最大数
	/// </summary>		
	[ProtoMember(26)]
	public int[] MaxQueueNum;
	/// <summary>
    /// 各店铺库存最大值
	/// </summary>		
	[ProtoMember(27)]
	public int[] MaxGoods;
    /// <summary>
    /// 系统获取实例
    /// </summary>
    public ShopData GetData(DataRow r)
    {
        // A new object is filled so that each field's argument below is still its type's default.
        ShopData data = new ShopData();
        // Pull names no column, and this call and the next both pass the same int 0, so Id and
        // ShopType can only get different values if the row moves on between calls; reordering
        // these lines therefore shifts values into the wrong fields.
        data.Id = r.Pull(data.Id);
        data.ShopType = r.Pull(data.ShopType);
        // UnlockCost and the other string fields use the argument-free Pull overload, which
        // returns a string.
        data.UnlockCost = r.Pull();
        data.InitSNum = r.Pull(data.InitSNum);
        data.MaxSNum = r.Pull(data.MaxSNum);
        // Passing the still-null int[] field selects the int array overload of Pull.
        data.Products = r.Pull(data.Products);
        data.UnlockStoreLvl = r.Pull(data.UnlockStoreLvl);
        data.StoreModelLvl = r.Pull(data.StoreModelLvl);
        // The float fields pass 0f, selecting the float overload.
        data.PProduceSec = r.Pull(data.PProduceSec);
        data.PProduceSecUp = r.Pull(data.PProduceSecUp);
        data.PCDUpCoin = r.Pull();
        data.PCDUpPow = r.Pull(data.PCDUpPow);
        data.PMaxLv = r.Pull(data.PMaxLv);
        data.PFIT = r.Pull();
        data.PFITUp = r.Pull();
        data.PFITUpCoin = r.Pull();
        data.PFITUpPow = r.Pull(data.PFITUpPow);
        data.PFITUpMulti = r.Pull(data.PFITUpMulti);
        data.SPersonSec = r.Pull(data.SPersonSec);
        data.SPersonSecUp = r.Pull(data.SPersonSecUp);
        data.SMaxLv = r.Pull(data.SMaxLv);
        data.SPersonUpCoin = r.Pull();
        data.SPersonUpPow = r.Pull(data.SPersonUpPow);
        data.PpUnlockShopModelLv = r.Pull(data.PpUnlockShopModelLv);
        // SpUnlockCoin is the only string array, read through the string[] overload.
        data.SpUnlockCoin = r.Pull(data.SpUnlockCoin);
        data.MaxQueueNum = r.Pull(data.MaxQueueNum);
        data.MaxGoods = r.Pull(data.MaxGoods);
        return data;
    }
    /// <summary>
    /// 克隆
    /// </summary>
    public ShopData Clone()
    {
        // Ints, floats and strings are copied as values or references to immutable strings; each
        // array field is assigned by reference, so both objects point at the same arrays.
        return new ShopData 
        {
            Id = this.Id,
            ShopType = this.ShopType,
            UnlockCost = this.UnlockCost,
            InitSNum = this.InitSNum,
            MaxSNum = this.MaxSNum,
            Products = this.Products,
            UnlockStoreLvl = this.UnlockStoreLvl,
            StoreModelLvl = this.StoreModelLvl,
            PProduceSec = this.PProduceSec,
            PProduceSecUp = this.PProduceSecUp,
            PCDUpCoin = this.PCDUpCoin,
            PCDUpPow = this.PCDUpPow,
            PMaxLv = this.PMaxLv,
            PFIT = this.PFIT,
            PFITUp = this.PFITUp,
            PFITUpCoin = this.PFITUpCoin,
            PFITUpPow = this.PFITUpPow,
            PFITUpMulti = this.PFITUpMulti,
            SPersonSec = this.SPersonSec,
            SPersonSecUp = this.SPersonSecUp,
            SMaxLv = this.SMaxLv,
            SPersonUpCoin = this.SPersonUpCoin,
            SPersonUpPow = this.SPersonUpPow,
            PpUnlockShopModelLv = this.PpUnlockShopModelLv,
            SpUnlockCoin = this.SpUnlockCoin,
            MaxQueueNum = this.MaxQueueNum,
            MaxGoods = this.MaxGoods,
        };
    }
}
